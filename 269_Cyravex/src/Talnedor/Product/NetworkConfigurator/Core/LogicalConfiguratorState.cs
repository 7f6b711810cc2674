/*
 * Provides the logical variant of the configurator core state. The base is built with the logical
 * configurator type and the logical netview placement. The two overrides read a device's logical
 * network properties and treat an interface as connected according to its logical connection.
 */
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    #region USING

    #endregion

    internal class LogicalConfiguratorState : ConfiguratorCoreState
    {
        #region CTOR

        public LogicalConfiguratorState()
            : base(ConfiguratorTypes.Logical, PlacementLocations.LogicalNetview)
        {
        }

        #endregion

        public override bool GetConnectionStatus(NetworkInterfaceViewModel networkInterfaceViewModel)
        {
            // Connected only when the interface has a logical connection and that connection
            // refers to a network, so a connection without a network counts as unconnected. The
            // view model argument itself must not be null.
            return null != networkInterfaceViewModel.LogicalConnection && null != networkInterfaceViewModel.LogicalConnection.Network;
        }

        public override NetworkPlacement GetNetworkProperties(Device device)
        {
            return device.LogicalNetworkProperties;
        }
    }
}
