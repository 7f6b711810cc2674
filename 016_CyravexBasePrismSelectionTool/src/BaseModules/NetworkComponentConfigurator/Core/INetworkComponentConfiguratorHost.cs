/*
 * Lets the network component configurator ask its host for a service wrapper, whether a graph
 * counts as VPN-exceeded, and whether multiple network units are allowed.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core
{
    public interface INetworkComponentConfiguratorHost
    {
        ServiceWrapperBase ServiceWrapper { get; }

        bool IsVpnExceeded(IGraph model);

        bool CanHaveMultipleNetworkUnits();
    }
}
