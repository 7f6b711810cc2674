/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Views
{
  /// <summary>
  /// Interaction logic for DeviceTypesCompareView.xaml
  /// </summary>
  public partial class DeviceTypesCompareView : UserControl
  {
    public DeviceTypesCompareView()
    {
      // Generated method that creates the child elements declared in the XAML.
      InitializeComponent();
    }
  }
}
