using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using iPressNG2016.Desktop.Reports;
using Xunit;

namespace iPressNG2016.Desktop.Tests
{
  /// <summary>
  /// ReportGenerator hands each view its model under "DataSet1"; every field of the view must name a
  /// public property of that model. Checked by reflection, reading no property.
  /// </summary>
  public class ReportViewTests
  {
    [Theory]
    [InlineData(@"Reports/Project/Report_Project_NG16.rdlc", typeof(ReportProjectModel))]
    [InlineData(@"Reports/Operating/Report_Operating_NG16.rdlc", typeof(ReportOperatingModel))]
    public void FieldsOfDataSet1NameThePropertiesOfTheModel(string reportFile, Type model)
    {
      var dataSet = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, reportFile)).Descendants().Single(e => e.Name.LocalName == "DataSet");
      var dataFields = dataSet.Descendants().Where(e => e.Name.LocalName == "DataField").Select(e => e.Value).ToList();

      Assert.Equal("DataSet1", (string) dataSet.Attribute("Name"));
      Assert.NotEmpty(dataFields);
      Assert.All(dataFields, name => Assert.NotNull(model.GetProperty(name)));
    }
  }
}
