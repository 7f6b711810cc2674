/*
 * Code-behind for the network components user control; all layout lives in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Views
{
    public partial class NetworkComponentsView : UserControl
    {
        public NetworkComponentsView()
        {
            InitializeComponent();
        }
    }
}
