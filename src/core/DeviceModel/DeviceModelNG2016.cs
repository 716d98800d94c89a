using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using iPressNG2016.Desktop.Reports;

namespace iPressNG16.core.DeviceModel
{
  /// <summary>
  /// The program's model of the press tool: the project data that the user enters, and what is read
  /// from the tool. Pressures are in bar.
  /// </summary>
  public class DeviceModelNG2016
  {
    public ReportModel.HeaderDaten_struct ProjectData;
    public string ProjectFilename;
    public ReportModel.MaschinenDaten_struct DeviceData;
    public ReportModel.Auswertung_struct PressDataSummaryProject;
    public ReportModel.Auswertung_struct PressDataSummaryDelta;
    public ReportModel.Auswertung_struct PressDataSummaryTotal;
    public List<ReportModel.PressData> PressdataList;
    public List<ReportModel.PressData> PressdataListMotorInOperation;
    public List<ReportModel.PressData> PressdataListMotorNotInOperation;

    /// <summary>
    /// Reads the tool's memory, here a file that holds it as this class's XML, and takes over the
    /// tool's fields. ProjectData and ProjectFilename stay as they are.
    /// </summary>
    public void Read(string file)
    {
      DeviceModelNG2016 device;
      using (FileStream stream = File.OpenRead(file))
        device = (DeviceModelNG2016) new XmlSerializer(typeof(DeviceModelNG2016)).Deserialize(stream);
      this.DeviceData = device.DeviceData;
      this.PressDataSummaryProject = device.PressDataSummaryProject;
      this.PressDataSummaryDelta = device.PressDataSummaryDelta;
      this.PressDataSummaryTotal = device.PressDataSummaryTotal;
      this.PressdataList = device.PressdataList;
      this.PressdataListMotorInOperation = device.PressdataListMotorInOperation;
      this.PressdataListMotorNotInOperation = device.PressdataListMotorNotInOperation;
    }
  }
}
