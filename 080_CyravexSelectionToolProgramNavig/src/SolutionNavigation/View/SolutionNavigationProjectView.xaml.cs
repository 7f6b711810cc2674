/*
 * WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

#nullable disable
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.View
{
  public partial class SolutionNavigationProjectView : UserControl
  {
    public SolutionNavigationProjectView() => this.InitializeComponent();
  }
}
