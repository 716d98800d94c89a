/*
 * Code-behind for the project dialog, bound to a ProjectDialogViewModel built from the device
 * model. The start button closes the dialog with DialogResult true only when the project text box
 * has text and no validation error. On load the dialog centres itself over the main window.
 */
using System.Windows;
using iPressNG2016.Desktop.ViewModel;
using iPressNG16.core.DeviceModel;
using MahApps.Metro.Controls;

namespace iPressNG2016.Desktop
{
  /// <summary>
  /// Interaktionslogik für ProjectDialog.xaml
  /// </summary>
  public partial class ProjectDialog : MetroWindow
  {
    public ProjectDialog(DeviceModelNG2016 model)
    {
      InitializeComponent();
      this.DataContext = new ProjectDialogViewModel(model);
    }

    private void btn_Start_Project_Click(object sender, RoutedEventArgs e)
    {
      // If either check fails the click does nothing, and the dialog stays open.
      if ((!System.Windows.Controls.Validation.GetHasError(this.TxtProjectdataProject)) && (this.TxtProjectdataProject.Text.Length > 0))
      {
        this.DialogResult = true;
        this.Close();
      }
    }

    private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
    {
      var mainwindow = Application.Current.MainWindow;
      // Uses ActualWidth and ActualHeight, which are set once the window has loaded; for example,
      // a 1000-wide main window at Left 100 and a 400-wide dialog give Left 400.
      this.Left = mainwindow.Left + (mainwindow.Width - this.ActualWidth) / 2;
      this.Top = mainwindow.Top + (mainwindow.Height - this.ActualHeight) / 2;
    }
  }
}
