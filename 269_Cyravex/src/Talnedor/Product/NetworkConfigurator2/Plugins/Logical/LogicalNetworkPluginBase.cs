/*
 * Supplies the logical network view with its components, element colors, stored positions and
 * selection highlighting, all read from the solution graph given at construction. Only networks
 * whose type is in the logical/physical type set are shown, and only devices with at least one
 * interface of such a type. Layout values come from key-value entries named by a fixed prefix plus
 * the requested postfix, and default to 0. Selecting a network interface dims the interfaces,
 * devices and networks that do not fit it; any other id is handled by the base selection.
 */
using System.Collections.Generic;
using System.Linq;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical
{
    /// <summary>
    /// Base class for a plugin for the NetworkConfigurator.
    /// </summary>
    public abstract class LogicalNetworkPluginBase : NetworkPluginBase
    {
        /// <summary>
        /// Device layout keys are this prefix plus the postfix; networks use NetworkPositionPrefix
        /// instead.
        /// </summary>
        private const string DevicePositionPrefix = "LogicalNetwork";
        private const string NetworkPositionPrefix = "NetworkingPosition";
        private readonly ISolutionGraph _graph;
        /// <summary>
        /// The type list is copied into a set for lookups, and the same set is used by the
        /// component filters and by Select.
        /// </summary>
        private readonly ISet<string> _networkTypes = new HashSet<string>(NetworkTypes.LogicalPhysicalTypes);

        /// <summary>
        /// Creates a new instance of <see cref="LogicalNetworkPluginBase"/>.
        /// </summary>
        /// <param name="graph">Solution graph.</param>
        protected LogicalNetworkPluginBase(ISolutionGraph graph)
        {
            _graph = graph;
        }

        /// <inheritdoc />
        protected override string GetColorInternal(Graph.GraphElement element)
        {
            // Devices are never colored; interfaces and networks take the color of their network
            // type.
            if (element is Device)
            {
                return null;
            }

            if (element is NetworkInterface nwi)
            {
                return GetNetworkTypeColor(nwi.NetworkType);
            }

            if (element is Network nw)
            {
                return GetNetworkTypeColor(nw.NetworkType);
            }

            return null;
        }

        /// <inheritdoc />
        public override IEnumerable<Graph.GraphElement> GetComponents()
        {
            var networks = _graph.GetIdentifiables<Network>().Where(IsRelevantNetwork);
            var devices = _graph.GetIdentifiables<Device>().Where(IsRelevantNetworkDevice).OfType<Graph.GraphElement>();

            // Devices come before networks, and both Where filters are deferred, so the graph is
            // only queried when the result is enumerated.
            return devices.Concat(networks);
        }

        /// <inheritdoc />
        protected override double GetLayoutProperty(Graph.GraphElement component, string postfix)
        {
            if (component is Network network)
            {
                return GetLayoutProperty(network, postfix);
            }

            if (component is Device device)
            {
                return GetLayoutProperty(device, postfix);
            }

            // Elements that are neither networks nor devices are placed at 0.
            return 0;
        }

        private static double GetLayoutProperty(Network network, string postfix)
        {
            var prefix = NetworkPositionPrefix + postfix;
            // A null value from the key lookup becomes position 0.
            return network.GetKeyValueAsDouble(prefix) ?? 0;
        }

        private static double GetLayoutProperty(Device device, string postfix)
        {
            var prefix = DevicePositionPrefix + postfix;
            return device.GetKeyValueAsDouble(prefix) ?? 0;
        }

        private bool IsRelevantNetwork(Network network)
        {
            return _networkTypes.Contains(network.NetworkType);
        }

        private bool IsRelevantNetworkDevice(Device device)
        {
            // Any stops at the first interface whose type is in the set, so one matching interface
            // is enough.
            var networkTypesOfDevice = device.GetNetworkInterfaces(_graph).Where(n => _networkTypes.Contains(n.NetworkType));
            return networkTypesOfDevice.Any();
        }

        /// <inheritdoc />
        public bool RemoveComponents(params string[] businessIds)
        {
            // Removal is limited to the logical net view placement location.
            return base.RemoveComponents(_graph, PlacementLocations.LogicalNetview, businessIds);
        }

        /// <inheritdoc />
        public override Core.Selection Select(Core.Selection current, string toSelect)
        {
            // Only ids that resolve to a network interface take the compatibility path below.
            var selection = _graph.GetIdentifiable<NetworkInterface>(toSelect);
            if (selection == null)
            {
                return base.Select(current, toSelect);
            }

            // Every interface in the graph with a relevant type is checked, not only those of the
            // selected interface's network.
            var allInterfacesOfNetwork = _graph.GetIdentifiables<NetworkInterface>().Where(ni => _networkTypes.Contains(ni.NetworkType));
            var inactiveNetworkInterfaces =
                new HashSet<NetworkInterface>(allInterfacesOfNetwork.Where(ni => NetworkCompatibilityHelper.IsInactive(ni, selection)));

            var allDevices = _graph.GetIdentifiables<Device>().Where(IsRelevantNetworkDevice);
            // When Ethernet or Profinet is selected, no device is dimmed; for any other type, each
            // relevant device is checked against the selected interface and the inactive interface
            // set.
            IEnumerable<Device> inactiveDevices = selection.NetworkType is "Ethernet" or "Profinet"
                ? Enumerable.Empty<Device>()
                : allDevices.Where(d =>
                    NetworkCompatibilityHelper.IsInactive(_graph, d, selection, inactiveNetworkInterfaces, _networkTypes));

            // Networks whose type is not compatible with the selected interface's type are dimmed
            // as a whole.
            var allOtherNetworks = _graph.GetIdentifiables<Network>().Where(IsRelevantNetwork).Where(n => !NetworkCompatibilityHelper.IsCompatible(n.NetworkType, selection.NetworkType));

            var colored = inactiveNetworkInterfaces.OfType<Graph.GraphElement>().Concat(inactiveDevices).Concat(allOtherNetworks).Select(g => g.Id);

            // The current selection is not used here: the result holds only the clicked id, plus
            // the ids of the dimmed interfaces, devices and networks.
            return new Core.Selection(toSelect.Yield(), colored);
        }
    }
}
