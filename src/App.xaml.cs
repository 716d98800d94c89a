using System.Windows;

namespace iPressNG2016.Desktop
{
  /// <summary>
  /// Interaktionslogik für App.xaml
  /// </summary>
  public partial class App : Application
  {
  }
}
