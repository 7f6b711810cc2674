using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.Views
{
  /// <summary>
  /// Interaction logic for MasterView.xaml
  /// </summary>
  public partial class MasterView : UserControl
  {
    public MasterView() {
      // Named elements from MasterView.xaml exist only after this call completes.
      InitializeComponent();
    }
  }
}
