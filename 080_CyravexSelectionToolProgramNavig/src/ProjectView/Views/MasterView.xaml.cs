using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Navigation.ProjectView.Views
{
  /// <summary>
  /// Interaction logic for MasterView.xaml
  /// </summary>
  public partial class MasterView : UserControl
  {
    public MasterView() {
      // Loads the matching XAML; named controls stay null until this returns.
      InitializeComponent();
    }
  }
}
