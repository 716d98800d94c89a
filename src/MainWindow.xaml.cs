/*
 * Drives the main window, which keeps one DeviceModelNG2016 for its whole lifetime. The project
 * dialog writes the user's project data into that model, and a confirmed dialog enables the
 * project log button. Each log button goes through CreateReportGenerator, which rereads the tool
 * into the model and copies the model's fields and the chosen pressure unit into a new
 * ReportGenerator.
 */
using System;
using System.IO;
using System.Windows;
using iPressNG2016.Desktop.Reports;
using iPressNG16.core.DeviceModel;
using MahApps.Metro.Controls;

namespace iPressNG2016.Desktop
{
  /// <summary>
  /// Interaktionslogik für MainWindow.xaml
  /// </summary>
  public partial class MainWindow : MetroWindow
  {
    /// <summary>
    /// The dialog and both log buttons share this model. Read leaves ProjectData and
    /// ProjectFilename alone, so what the dialog stored still appears in later reports.
    /// </summary>
    private readonly DeviceModelNG2016 _model = new DeviceModelNG2016();

    public MainWindow()
    {
      InitializeComponent();
    }

    private void btn_New_Project_Click(object sender, RoutedEventArgs e)
    {
      // ShowDialog returns a nullable bool. Only an explicit true enables the button; false or
      // null leaves it as it was.
      if (new ProjectDialog(this._model) { Owner = this }.ShowDialog() == true)
        this.BtnProjectLog.IsEnabled = true;
    }

    private void btn_Project_Log_Click(object sender, RoutedEventArgs e)
    {
      // The generator is built before the argument is read, but Read does not touch
      // ProjectFilename, so the name typed in the dialog is used.
      this.CreateReportGenerator().CreateProjectProtocoll(this._model.ProjectFilename);
    }

    private void btn_Service_Log_Click(object sender, RoutedEventArgs e)
    {
      // The generator must be built first because it rereads the tool, and the serial number
      // passed on comes from that fresh DeviceData.
      ReportGenerator reportGenerator = this.CreateReportGenerator();
      reportGenerator.CreateOperatingProtocoll(reportGenerator.DeviceData.Seriennummer);
    }

    /// <summary>
    /// Reads the tool anew for each log, so that each log shows what the tool holds at that moment.
    /// </summary>
    private ReportGenerator CreateReportGenerator()
    {
      // Device.xml is looked up beside the executable, not in the working directory. If it is
      // missing, File.OpenRead throws and no log is made.
      this._model.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.xml"));
      ReportModel.HeaderDaten_struct header = this._model.ProjectData;
      // Date and time are stamped for each report in the current culture's short formats.
      header.ReportDatum = DateTime.Now.ToShortDateString();
      header.ReportUhrzeit = DateTime.Now.ToShortTimeString();
      // SelectedItem is unboxed to the enum, so a pressure unit must be selected; unboxing a null
      // selection throws.
      return new ReportGenerator((ReportModel.PressureUnit) this.CmbPressureUnit.SelectedItem)
      {
        ReportHeaderData = header,
        DeviceData = this._model.DeviceData,
        PressDataSummaryProject = this._model.PressDataSummaryProject,
        PressDataSummaryDelta = this._model.PressDataSummaryDelta,
        PressDataSummaryTotal = this._model.PressDataSummaryTotal,
        PressdataList = this._model.PressdataList,
        PressdataListMotorInOperation = this._model.PressdataListMotorInOperation,
        PressdataListMotorNotInOperation = this._model.PressdataListMotorNotInOperation
      };
    }
  }
}
