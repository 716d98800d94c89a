/*
 * Builds DeviceModelNG2016 instances directly and sets values through ProjectDialogViewModel. The
 * second test also reads a temporary XML file into the model, then checks the model's fields.
 */
using System.IO;
using iPressNG16.core.DeviceModel;
using iPressNG2016.Desktop.ViewModel;
using Xunit;

namespace iPressNG2016.Desktop.Tests
{
  /// <summary>
  /// The project dialog's data path: what the user types goes through the view model into the
  /// model's project data, and reading the tool keeps it.
  /// </summary>
  public class ProjectDialogTests
  {
    [Fact]
    public void ViewModelWritesTheProjectData()
    {
      var model = new DeviceModelNG2016();

      // The view model is discarded right away, so its setters alone must have filled the model.
      new ProjectDialogViewModel(model) { Filename = "Site 3", Company = "F", Originator = "B", Client = "K", Project = "P", CommentFix = "C", Comment = "R" };

      Assert.Equal("Site 3", model.ProjectFilename);
      Assert.Equal(new[] { "F", "B", "K", "P", "C", "R" }, new[] { model.ProjectData.Firma, model.ProjectData.Bediener, model.ProjectData.Kunde, model.ProjectData.Projekt, model.ProjectData.Kommentar, model.ProjectData.Bemerkung });
    }

    [Fact]
    public void ReadFillsTheToolsFieldsAndKeepsTheProjectData()
    {
      string file = Path.GetTempFileName();
      // The root and element names follow DeviceModelNG2016's public fields, as XmlSerializer
      // expects. Elements left out keep their default values.
      File.WriteAllText(file, @"<DeviceModelNG2016>
  <ProjectData><Firma>from file</Firma></ProjectData>
  <DeviceData><Seriennummer>NG-0815</Seriennummer><MindestSollwertDruck>450</MindestSollwertDruck></DeviceData>
  <PressDataSummaryTotal><AnzahlPressungen>1200</AnzahlPressungen></PressDataSummaryTotal>
  <PressdataList><PressData><Counter>1199</Counter><Value>512.5</Value></PressData></PressdataList>
  <PressdataListMotorInOperation />
  <PressdataListMotorNotInOperation><PressData><Counter>17</Counter></PressData></PressdataListMotorNotInOperation>
</DeviceModelNG2016>");
      var model = new DeviceModelNG2016();
      // The value is set before Read, so the test can tell whether Read overwrites ProjectData.
      new ProjectDialogViewModel(model) { Company = "typed" };

      model.Read(file);
      File.Delete(file);

      // The file's Firma is ignored because Read copies only the tool's fields, so the typed value
      // stays.
      Assert.Equal("typed", model.ProjectData.Firma);
      Assert.Equal(("NG-0815", 450f), (model.DeviceData.Seriennummer, model.DeviceData.MindestSollwertDruck));
      Assert.Equal(1200u, model.PressDataSummaryTotal.AnzahlPressungen);
      Assert.Equal((1199u, 512.5f), (model.PressdataList[0].Counter, model.PressdataList[0].Value));
      // An empty element yields an empty list, not null.
      Assert.Empty(model.PressdataListMotorInOperation);
      Assert.Equal(17u, model.PressdataListMotorNotInOperation[0].Counter);
    }
  }
}
