// NetworkConfigurationView: the network drawing over ConfiguratorViewModel (view missing from the tree; MasterViewModel and
// ConfiguratorViewModel export their image through GraphicExportHelper with it).
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views
{
    public partial class NetworkConfigurationView : UserControl
    {
        public NetworkConfigurationView()
        {
            InitializeComponent();
        }
    }
}
