/*
 * Wraps a shared network-units page view model as the "Networks" page of the configurator. The
 * inner view model is built from the core and from whether the host allows more than one network
 * unit. Description visibility, refresh and reset are forwarded to it so the outer page and the
 * inner area stay in step.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;
using Cyravex.Windows.Prism;
using NetworkUnitsPageViewModel = Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels.NetworksPageViewModel;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels
{
    public class NetworksPageViewModel : PageViewModel
    {
        private bool _showDescription;

        public NetworksPageViewModel(
            IUserSelectionConfiguratorCore core,
            ServiceWrapperBase serviceWrapper)
            : base(core, core.GetPage("Networks"), "TelecontrolConfigurator")
        {
            // The host is only asked for the multiple-network-units flag and is not kept
            // afterwards.
            var host = new TelecontrolConfiguratorHost(serviceWrapper);
            NetworksPageArea = new NetworkUnitsPageViewModel(core, host.CanHaveMultipleNetworkUnits());
        }

        public override bool DisableIfInvisible
        {
            get { return false; }
        }

        public NetworkUnitsPageViewModel NetworksPageArea { get; set; }

        public override bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                // The inner area is updated before the change notification, so anything reacting
                // to it sees both values already set.
                NetworksPageArea.ShowDescription = _showDescription;
                RaisePropertyChanged("ShowDescription");
            }
        }

        public override void Refresh()
        {
            // Refresh runs the base page first and then the inner area.
            base.Refresh();
            NetworksPageArea.Refresh();
        }

        public override void Reset()
        {
            // Reset runs in the opposite order to Refresh: the inner area first, then the base
            // page.
            NetworksPageArea.Reset();
            base.Reset();
        }
    }
}
