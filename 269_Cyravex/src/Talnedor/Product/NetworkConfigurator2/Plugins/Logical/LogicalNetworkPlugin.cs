/*
 * Maps elements of the logical network view to their view models: networks get a NetworkViewModel
 * and devices get a DeviceViewModel. The constructor hands the graph from the services to the base
 * class and keeps the services so device view models can load their graphics.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical.ViewModels;
using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical
{
    /// <summary>
    /// A plugin for logical networks.
    /// </summary>
    internal class LogicalNetworkPlugin : LogicalNetworkPluginBase
    {
        private readonly Services _services;

        /// <summary>
        /// Creates a new instance of <see cref="LogicalNetworkPlugin"/>.
        /// </summary>
        /// <param name="services">Services.</param>
        public LogicalNetworkPlugin(Services services)
            : base(services.Graph)
        {
            _services = services;
        }

        /// <inheritdoc />
        public override NetworkComponentViewModel CreateViewModel(GraphElement component)
        {
            if (component is Network network)
            {
                return new NetworkViewModel(this, network);
            }

            if (component is Business.SelectionTool.Model.Device device)
            {
                return new DeviceViewModel(_services, this, device);
            }

            // Any other element, such as a network interface, gets null here rather than a view
            // model.
            return null;
        }
    }
}
