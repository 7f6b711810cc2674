/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.Views.Details
{
  /// <summary>
  /// Interaction logic for ProjectNavigationBreadCrumbView.xaml
  /// </summary>
  public partial class ProjectNavigationBreadCrumbView : UserControl
  {
    public ProjectNavigationBreadCrumbView() {
      // Builds the control's element tree from the compiled XAML.
      InitializeComponent();
    }
  }
}
