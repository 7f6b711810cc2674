/*
 * WPF user control; its constructor only builds the visuals declared in XAML.
 */
using System.Windows.Controls;

#nullable disable
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.View
{
  public partial class SolutionNavigationTreeView : UserControl
  {
    public SolutionNavigationTreeView() => this.InitializeComponent();
  }
}
