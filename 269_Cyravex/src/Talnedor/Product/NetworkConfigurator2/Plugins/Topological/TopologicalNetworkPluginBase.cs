/*
 * Supplies the physical network view with devices and cables, their colors, stored positions and
 * selection highlighting, all taken from the solution graph. A device is shown only if one of its
 * relevant-type interfaces has at least one port. A cable is shown only if one of its connectors
 * resolves to an interface of a relevant type. Colors follow the network type of the element's
 * interface. Selecting a port dims inactive ports and devices and also marks every occupied port;
 * any other id goes to the base selection.
 */
using System.Collections.Generic;
using System.Linq;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Topological
{
    /// <summary>
    /// Base class for a plugin for the NetworkConfigurator.
    /// </summary>
    public abstract class TopologicalNetworkPluginBase : NetworkPluginBase
    {
        /// <summary>
        /// Device positions use the "PhysicalNetwork" prefix, while cables read under
        /// "NetworkingPosition", the same prefix the logical view uses for networks.
        /// </summary>
        private const string DevicePositionPrefix = "PhysicalNetwork";
        private const string NetworkingPositionPrefix = "NetworkingPosition";
        private readonly ISolutionGraph _graph;
        private readonly ISet<string> _networkTypes = new HashSet<string>(NetworkTypes.LogicalPhysicalTypes);

        /// <summary>
        /// Creates a new instance of <see cref="TopologicalNetworkPluginBase"/>.
        /// </summary>
        /// <param name="graph">Solution graph.</param>
        protected TopologicalNetworkPluginBase(ISolutionGraph graph)
        {
            _graph = graph;
        }

        /// <inheritdoc />
        protected override string GetColorInternal(Graph.GraphElement element)
        {
            if (element is Device)
            {
                return null;
            }

            if (element is Cable cable)
            {
                // The color comes from the first port's interface alone; the cable's other ports
                // are not consulted.
                var net = NetworkHelper.GetPorts(_graph, cable).First().NetworkInterface.NetworkType;
                return GetNetworkTypeColor(net);
            }

            if (element is Port port)
            {
                var net = port.NetworkInterface.NetworkType;
                return GetNetworkTypeColor(net);
            }

            if (element is NetworkInterface networkInterface)
            {
                var net = networkInterface.NetworkType;
                return GetNetworkTypeColor(net);
            }

            return null;
        }

        /// <inheritdoc />
        public override IEnumerable<Graph.GraphElement> GetComponents()
        {
            var devices = _graph.GetIdentifiables<Device>().Where(IsRelevantNetworkDevice).OfType<Graph.GraphElement>();
            var cables = _graph.GetIdentifiables<Cable>().Where(IsRelevantNetworkCable);
            // Only devices and cables are listed; networks themselves do not appear in this view.
            return devices.Concat(cables);
        }

        /// <inheritdoc />
        protected override double GetLayoutProperty(Graph.GraphElement component, string postfix)
        {
            if (component is Device device)
            {
                return GetLayoutProperty(device, postfix);
            }

            if (component is Cable cable)
            {
                return GetLayoutProperty(cable, postfix);
            }

            // Elements that are neither devices nor cables are placed at 0.
            return 0;
        }

        private static double GetLayoutProperty(Device device, string postfix)
        {
            var prefix = DevicePositionPrefix + postfix;
            // A null value from the key lookup becomes position 0.
            return device.GetKeyValueAsDouble(prefix) ?? 0;
        }

        private static double GetLayoutProperty(Cable cable, string postfix)
        {
            var prefix = NetworkingPositionPrefix + postfix;
            return cable.GetKeyValueAsDouble(prefix) ?? 0;
        }

        private bool IsRelevantNetworkCable(Cable cable)
        {
            var connectors = NetworkHelper.GetConnectors(_graph, cable);
            // The second item of each connector is resolved to an interface, and connectors that
            // yield null are dropped before the type check.
            var nwis = connectors.Select(p => NetworkHelper.GetNetworkInterface(_graph, p.Item2)).Where(a => a != null);
            var networkTypesOfCable = nwis.Where(n => _networkTypes.Contains(n.NetworkType));
            return networkTypesOfCable.Any();
        }

        private bool IsRelevantNetworkDevice(Device device)
        {
            var relevantNetworkInterfaces = device.GetNetworkInterfaces(_graph).Where(n => _networkTypes.Contains(n.NetworkType));
            // An interface counts only if it has ports, so a device whose relevant interfaces have
            // none is left out of this view.
            var usedNetworkInterfaces = relevantNetworkInterfaces.Where(n => NetworkHelper.GetPorts(_graph, n).Any());
            return usedNetworkInterfaces.Any();
        }

        /// <inheritdoc />
        public bool RemoveComponents(params string[] businessIds)
        {
            // Removal is limited to the physical net view placement location.
            return base.RemoveComponents(_graph, PlacementLocations.PhysicalNetview, businessIds);
        }

        /// <inheritdoc />
        public override Core.Selection Select(Core.Selection current, string toSelect)
        {
            // The clicked id is matched against port associations; FirstOrDefault gives null when
            // no port has that id.
            var selectedPort = _graph.GetIdentifiableAssociations<Port>().FirstOrDefault(p => p.Id == toSelect);
            if (selectedPort == null)
            {
                return base.Select(current, toSelect);
            }

            // ToList fixes the port list once, because it is read again for the occupied ports and
            // the inactive ports.
            var compatiblePorts = _graph.GetIdentifiableAssociations<Port>()
                .Where(p => _networkTypes.Contains(p.NetworkInterface.NetworkType)).ToList();
            var occupiedPorts = compatiblePorts.Where(p => NetworkHelper.IsPortOccupied(_graph, p));
            var inactivePorts =
                new HashSet<Port>(compatiblePorts.Where(p => NetworkCompatibilityHelper.IsInactive(p, selectedPort)));
            // Unlike the logical view, devices are checked for every network type of the selected
            // port, with no Ethernet or Profinet exception.
            var elementsToColor = _graph.GetIdentifiables<Device>().Where(IsRelevantNetworkDevice).Where(d => NetworkCompatibilityHelper.IsInactive(_graph, d, selectedPort, inactivePorts.ToList(), _networkTypes));
            // Occupied ports are marked even when they are compatible, and Concat does not remove
            // duplicates, so a port that is both occupied and inactive appears twice.
            var colored = inactivePorts.OfType<Graph.GraphElement>().Concat(elementsToColor).Concat(occupiedPorts).Select(graphElement => graphElement.Id);

            // The result holds only the clicked port id as selected, plus the ids to color.
            return new Core.Selection(toSelect.Yield(), colored);
        }
    }
}
