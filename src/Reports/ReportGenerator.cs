/*
 * Renders a project or operating report to a PDF file in the temp folder and opens it. The caller
 * constructs the generator with a pressure unit and fills the header, device, summary and
 * press-data properties. It then calls CreateProjectProtocoll or CreateOperatingProtocoll. Each
 * wraps the data in a single-item list of a report model, registers it as data set "DataSet1", and
 * passes it to createPDF together with an .rdlc path relative to the application base directory.
 */
using Microsoft.Reporting.WinForms;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace iPressNG2016.Desktop.Reports
{
  internal class ReportGenerator
  {
    public ReportGenerator(ReportModel.PressureUnit pressureUnit)
    {
      this.PressureUnit = pressureUnit;
    }

    public ReportModel.HeaderDaten_struct ReportHeaderData { get; set; }

    public ReportModel.MaschinenDaten_struct DeviceData { get; set; }

    public ReportModel.Auswertung_struct PressDataSummaryProject { get; set; }

    public ReportModel.Auswertung_struct PressDataSummaryDelta { get; set; }

    public ReportModel.Auswertung_struct PressDataSummaryTotal { get; set; }

    public List<ReportModel.PressData> PressdataList { get; set; }

    public List<ReportModel.PressData> PressdataListMotorInOperation { get; set; }

    public List<ReportModel.PressData> PressdataListMotorNotInOperation { get; set; }

    public ReportModel.PressureUnit PressureUnit { get; }

    /// <summary>
    /// Renders the local report to PDF bytes, writes them to a temp file named after the filename
    /// argument, and starts that file.
    /// </summary>
    private void createPDF(string filename, string reportFile, ReportDataSource reportDataSource)
    {
      // Replaces each character that is not allowed in file names with '_'; for example, "A/B:1"
      // becomes "A_B_1".
      filename = new string(filename.Select(ch => Path.GetInvalidFileNameChars().Contains(ch) ? '_' : ch).ToArray());
      // File.Create overwrites an existing temp file that has the same name.
      filename = Path.Combine(Path.GetTempPath(), filename + ".pdf");
      ReportViewer reportViewer = new ReportViewer()
      {
        ProcessingMode = ProcessingMode.Local,
        LocalReport = { ReportPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, reportFile) }
      };
      // The data source name must match the data set name used in the .rdlc file, which is
      // "DataSet1" for both report types.
      reportViewer.LocalReport.DataSources.Add(reportDataSource);
      reportViewer.LocalReport.Refresh();
      Warning[] warnings;
      string[] streamids;
      string mimeType;
      string encoding;
      string extension;
      // Passes no device info; the MIME type, encoding, extension, stream ids and warnings it
      // returns are not used.
      byte[] pdfBytes = reportViewer.LocalReport.Render("PDF", null, out mimeType, out encoding, out extension, out streamids, out warnings);
      FileStream fileStream = File.Create(filename);
      BinaryWriter binaryWriter = new BinaryWriter(fileStream);
      binaryWriter.Write(pdfBytes, 0, pdfBytes.Length);
      binaryWriter.Close();
      fileStream.Close();
      // With the PDF path as the file name, the system opens the file with the program associated
      // with .pdf.
      Process process = new Process()
      {
        StartInfo = { FileName = filename }
      };
      process.Start();
      // Dispose frees only this Process object; the started program keeps running.
      process.Dispose();
    }

    public void CreateProjectProtocoll(string filename)
    {
      List<ReportProjectModel> reportProjectModelList = new List<ReportProjectModel>() 
      {
        new ReportProjectModel(this.PressureUnit) 
      };
      reportProjectModelList[0].ReportHeader_Data = this.ReportHeaderData;
      reportProjectModelList[0].ReportDevice_Data = this.DeviceData;
      reportProjectModelList[0].ReportPressSummary_Data = this.PressDataSummaryProject;
      // PressdataList must be set before this call, because ToArray is called on it.
      reportProjectModelList[0].PressdataList = this.PressdataList.ToArray();
      ReportDataSource reportDataSource = new ReportDataSource()
      {
        Name = "DataSet1",
        Value = reportProjectModelList
      };
      this.createPDF(filename, "Reports\\Project\\Report_Project_NG16.rdlc", reportDataSource);
    }

    /// <summary>
    /// Public entry point that delegates to the private method with the single-l spelling.
    /// </summary>
    public void CreateOperatingProtocoll(string filename)
    {
      this.CreateOperatingProtocol(filename);
    }

    private void CreateOperatingProtocol(string fileName)
    {
      List<ReportOperatingModel> reportOperatingModelList = new List<ReportOperatingModel>()
      {
        new ReportOperatingModel(this.PressureUnit)
      };
      reportOperatingModelList[0].ReportHeader_Data = ReportHeaderData;
      reportOperatingModelList[0].ReportDevice_Data = DeviceData;
      reportOperatingModelList[0].ReportPressSummaryTotal_Data = PressDataSummaryTotal;
      reportOperatingModelList[0].ReportPressSummaryDelta_Data = PressDataSummaryDelta;
      // Both fail-press lists must be set before this call, because ToArray is called on each of
      // them.
      reportOperatingModelList[0].FailPressDataList_MotorInOperation = PressdataListMotorInOperation.ToArray();
      reportOperatingModelList[0].FailPressDataList_MotorNotInOperation = PressdataListMotorNotInOperation.ToArray();
      var reportDataSource = new ReportDataSource()
      {
        Name = "DataSet1",
        Value = reportOperatingModelList
      };
      this.createPDF(fileName, "Reports\\Operating\\Report_Operating_NG16.rdlc", reportDataSource);
    }
  }
}
