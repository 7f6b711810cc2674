/*
 * Code-behind for a WPF user control whose layout and bindings come from its paired XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TalnedorCloudTransfer.Views
{
    public partial class TalnedorCloudTransferView : UserControl
    {
        public TalnedorCloudTransferView()
        {
            InitializeComponent();
        }
    }
}
