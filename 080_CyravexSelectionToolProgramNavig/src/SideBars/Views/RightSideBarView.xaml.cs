/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;

namespace Cyravex.SelectionTool.Program.Navigation.SideBars.Views
{
  /// <summary>
  /// Interaction logic for RightSideBarView.xaml
  /// </summary>
  public partial class RightSideBarView : UserControl
  {
    public RightSideBarView()
    {
      // Without this call, the control shows nothing.
      this.InitializeComponent();
    }
  }
}
