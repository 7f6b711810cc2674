/*
 * Networks page of the remote networks configurator. It binds the core's "Networks" page and wraps
 * the shared network-component page view model of the same name, which is why that type is written
 * with its full namespace. A RemoteNetworksConfiguratorHost built from the service wrapper only
 * tells the inner view model whether multiple network units are allowed. ShowDescription, Refresh
 * and Reset are forwarded to the inner view model, refresh after the base and reset before it.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels
{
    public class NetworksPageViewModel:PageViewModel
    {
        public NetworksPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper) : base(core, core.GetPage("Networks"), RemoteNetworksViewModel.ApplicationModuleName)
        {
            var configuratorHolst = new RemoteNetworksConfiguratorHost(serviceWrapper);
            NetworksPageArea = new Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels.NetworksPageViewModel(core, configuratorHolst.CanHaveMultipleNetworkUnits());
        }

        public Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels.NetworksPageViewModel NetworksPageArea { get; set; }

        public override bool DisableIfInvisible => false;

        private bool _showDescription;
        public override bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                NetworksPageArea.ShowDescription = _showDescription;
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            NetworksPageArea.Refresh();
        }

        public override void Reset()
        {
            NetworksPageArea.Reset();
            base.Reset();
        }
    }
}
