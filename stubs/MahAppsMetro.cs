// Stand-in for MahApps.Metro, which the package registry here does not serve: only the window class
// that the dialogs derive from, and the XAML namespace under which they name it.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
  /// <summary>
  /// A plain WPF window with none of the Metro styling.
  /// </summary>
  public class MetroWindow : Window
  {
  }
}
