/*
 * WPF code-behind whose only work is building this control from its markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Views
{
    /// <summary>
    /// Interaction logic for <code>NetworksPageView.xaml</code>.
    /// </summary>
    public partial class NetworksPageView : UserControl
    {
        public NetworksPageView()
        {
            // Skipping this call leaves the control empty.
            InitializeComponent();
        }
    }
}
