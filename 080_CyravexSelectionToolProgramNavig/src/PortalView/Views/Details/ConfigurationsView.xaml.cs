/*
 * Code-behind for a WPF user control; its layout lives in the paired XAML, which the constructor
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.Views.Details
{
  /// <summary>
  /// Interaction logic for ConfigurationsView.xaml
  /// </summary>
  public partial class ConfigurationsView : UserControl
  {
    public ConfigurationsView() {
      InitializeComponent();
    }
  }
}
