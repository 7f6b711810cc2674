/*
 * Implements the network-component configurator host for the remote-networks product. It reports
 * that several network units are allowed and decides whether the VPN connections the network units
 * ask for exceed what the Braridex product units provide. Capacity is summed per Braridex row from
 * its unit factor and chosen product, looked up through the ServiceWrapper's ProductService.
 * Demand is the sum of the network-unit factors. When the remote-network choice is the Scalance
 * value, no comparison is made.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Linq;
using RemoteNetworksHelper = Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers.RemoteNetworksHelper;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core
{
    internal class RemoteNetworksConfiguratorHost : INetworkComponentConfiguratorHost
    {
        /// <summary>
        /// The wrapper is kept so that later VPN lookups can reach its ProductService.
        /// </summary>
        public RemoteNetworksConfiguratorHost(ServiceWrapperBase serviceWrapper)
        {
            ServiceWrapper = serviceWrapper;
        }

        public ServiceWrapperBase ServiceWrapper { get; }

        public bool CanHaveMultipleNetworkUnits()
        {
            return true;
        }

        /// <summary>
        /// Returns one row's VPN capacity, or 0 when its unit factor or its product is unset. For
        /// example, factor 2 and a product whose VpnConnection is 5 give 10.
        /// </summary>
        private int GetAvailableVpnValue(IGraph model, UserSelectionConfiguratorListElement row)
        {
            var unitFactor = StructureHelper.GetBraridexUnitFactorOption(model, row);
            if (unitFactor.HasValue == false)
            {
                return 0;
            }

            var unitProducts = StructureHelper.GetBraridexUnitProductsOption(model, row);
            if (unitProducts.HasValue)
            {
                return RemoteNetworksHelper.GetAvailableVpn(unitFactor.Value, unitProducts.Value, ServiceWrapper.ProductService);
            }

            return 0;
        }

        public bool IsVpnExceeded(IGraph model)
        {
            // A Scalance selection skips the capacity check entirely and never reports an overrun.
            if (StructureHelper.GetRemoteNetworksOption(model).ValueIsEqualTo("RemoteNetworksConfigurator.RemoteNetworks.Scalance"))
            {
                return false;
            }

            var braridexProductUnitsList = StructureHelper.GeBraridexProductUnitsList(model);
            // Adds up capacity over every Braridex row; an empty list gives 0.
            var availableBraridexVpn = UserSelectionConfiguratorListHelper
                .GetOrderedChildren(model, braridexProductUnitsList)
                .Cast<UserSelectionConfiguratorListElement>()
                .ToList()
                .Sum(row => GetAvailableVpnValue(model, row));

            var networkUnitsList = StructureHelper.GetNetworkUnitsList(model);
            // Rows without a unit factor add 0 to the demand.
            var usedBraridexVpn = UserSelectionConfiguratorListHelper
                .GetOrderedChildren(model, networkUnitsList)
                .Sum(row =>
                {
                    var unitFactor = StructureHelper.GetUnitFactorOption(model, row);
                    return unitFactor.HasValue ? unitFactor.Value : 0;
                });

            // The comparison is strict, so demand equal to capacity is not an overrun. Any demand
            // above 0 with no usable Braridex row counts as exceeded.
            return usedBraridexVpn > availableBraridexVpn;
        }
    }
}
