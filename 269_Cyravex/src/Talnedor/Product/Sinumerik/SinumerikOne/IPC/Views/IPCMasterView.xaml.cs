/*
 * WPF user control code-behind whose constructor only loads the markup-defined layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.IPC.Views
{
  public partial class IPCMasterView : UserControl
  {
    public IPCMasterView()
    {
      InitializeComponent();
    }
  }
}
