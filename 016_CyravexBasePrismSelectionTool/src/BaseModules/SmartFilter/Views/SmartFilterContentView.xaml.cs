using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views;

/// <summary>
/// Interaction logic for SmartFilterContentView.xaml
/// </summary>
public partial class SmartFilterContentView : UserControl
{
  public SmartFilterContentView()
  {
    // The XAML declares no child elements, so the control starts out empty.
    InitializeComponent();
  }
}
