/*
 * Code-behind for the networks page user control, built entirely from its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Views
{
    public partial class NetworksPageView : UserControl
    {
        public NetworksPageView()
        {
            InitializeComponent();
        }
    }
}
