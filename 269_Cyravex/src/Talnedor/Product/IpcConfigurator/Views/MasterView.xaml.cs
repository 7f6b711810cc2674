/*
 * WPF user control that only builds its layout from XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Views
{
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            // Without this call, the elements declared in the markup are never created.
            InitializeComponent();
        }
    }
}
