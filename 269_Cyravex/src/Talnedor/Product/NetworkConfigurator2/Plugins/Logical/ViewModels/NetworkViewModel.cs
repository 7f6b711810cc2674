/*
 * Pairs a Network model with a plugin as a component view model, adding nothing beyond a
 * Network-typed constructor.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical.ViewModels;

internal class NetworkViewModel : NetworkComponentViewModel
{
    /// <summary>
    /// Both arguments pass unchanged to the base constructor, so only Network instances can be
    /// wrapped here.
    /// </summary>
    public NetworkViewModel(INetworkConfiguratorPlugin plugin, Network component) : base(plugin, component)
    {
    }
}
