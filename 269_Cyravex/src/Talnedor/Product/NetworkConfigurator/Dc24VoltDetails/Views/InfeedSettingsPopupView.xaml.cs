// InfeedSettingsPopupView: the popup that shows InfeedSettingsPopupViewModel (view missing from the tree; Dc24VoltConfiguratorState/Dc24VoltDevicePropertiesViewModel opens it through IPopupService.ShowModal).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Views
{
    public partial class InfeedSettingsPopupView : PopupControl
    {
        public InfeedSettingsPopupView()
        {
            InitializeComponent();
        }
    }
}
