/*
 * Static helpers that read and change the networking part of a solution graph. Ports are edges
 * leaving a network interface. A port's Target is a connector or plug, connectors reach
 * transmission media through physical connections, and interfaces join networks through logical
 * connections. The Add and Connect methods check that the elements they refer to are already in
 * the graph, then create nodes or edges through SolutionFactory. The Get methods follow edges
 * directly or breadth-first through the Search helpers, and the Disconnect and Reset methods undo
 * the wiring. A port whose Source equals its Target counts as unplugged, so nodes must be added
 * before edges or ports that point at them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Annotations;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Net;
using Cyravex.ServiceLocation;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    /// <summary>
    /// Every method is static, and many are extension methods on ISolutionGraph. The class holds no
    /// state of its own; everything lives in the graph that is passed in.
    /// </summary>
    public static class NetworkHelper
    {
        #region static methods

        public static IConnector AddConnector(ISolutionGraph graph, Port port, string connectorType)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            if (string.IsNullOrEmpty(connectorType))
            {
                throw new ArgumentNullException(nameof(connectorType));
            }
            // The port must already be an edge in the graph. Only then can it be re-pointed at the
            // new connector without leaving a dangling edge.
            if (!graph.ExistsIdentifiableAssociation(port))
            {
                throw new SolutionGraphException("port does not exist");
            }
            // The connector is always a fresh instance built from the type string. Callers must
            // use the returned object, not keep a reference of their own.
            var result = SolutionFactory.CreateConnector(connectorType);
            // The port is re-targeted before the connector node is added. Afterwards the port edge
            // leads from its interface to the new connector rather than to whatever it pointed at
            // before.
            port.Target = result;
            graph.AddNode(result);
            return result;
        }

        public static void AddPhysicalConnection(ISolutionGraph graph, IConnector connector,
            [NotNull] PhysicalConnection physicalConnection)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            if (null == physicalConnection)
            {
                throw new ArgumentNullException(nameof(physicalConnection));
            }
            // Only the connector's presence is checked here. The edge that gets added is the given
            // physicalConnection as it stands, so its own Source and Target decide what it links.
            if (!graph.ExistsIdentifiable(connector))
            {
                throw new SolutionGraphException("connector does not exist");
            }
            // A connection that ExistsIdentifiableAssociation already reports is rejected, so the
            // same edge cannot be added twice.
            if (graph.ExistsIdentifiableAssociation(physicalConnection))
            {
                throw new SolutionGraphException("physicalConnection does exist");
            }
            graph.AddEdge(physicalConnection);
        }

        public static Plug AddPlug(ISolutionGraph graph, Port port, [NotNull] Plug plug)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            if (null == plug)
            {
                throw new ArgumentNullException(nameof(plug));
            }
            if (!graph.ExistsIdentifiableAssociation(port))
            {
                throw new SolutionGraphException("port does not exist");
            }
            // The plug passed in must not be in the graph yet, because it is used only as a
            // template.
            if (graph.ExistsIdentifiable(plug))
            {
                throw new SolutionGraphException("plug does exist");
            }
            // A new plug is built from the template's Mlfb alone, so any other settings on the
            // argument are not carried over. The port is then pointed at this new plug.
            var result = SolutionFactory.CreatePlug(plug.Mlfb);
            port.Target = result;
            graph.AddNode(result);
            return result;
        }

        public static void AddPorts(this ISolutionGraph graph, [NotNull] NetworkInterface networkInterface,
            IEnumerable<Port> ports)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            if (ports == null)
            {
                throw new ArgumentNullException(nameof(ports));
            }
            // Each port gets its Source from this interface, so the interface node has to be
            // present before ports can hang off it.
            if (!graph.ExistsIdentifiable(networkInterface))
            {
                throw new SolutionGraphException("network interface does not exist");
            }
            foreach (var port in ports)
            {
                // A port with no Source is adopted by this interface. A port whose Source is a
                // different interface throws ArgumentOutOfRangeException, and ports handled
                // earlier in the loop stay added.
                if (null == port.Source)
                {
                    port.Source = networkInterface;
                }
                if ((NetworkInterface) port.Source != networkInterface)
                {
                    throw new ArgumentOutOfRangeException(nameof(networkInterface));
                }
                // A missing Target defaults to the interface itself. This gives Source == Target,
                // which GetPorts(Port) and ResetPhysicalNetworkingProperties(Port) treat as an
                // unplugged port.
                if (null == port.Target)
                {
                    port.Target = networkInterface;
                }
                // Port names are unique per interface. If the interface already has an outgoing
                // port with the same Name, the incoming port is skipped silently rather than added
                // as a duplicate.
                var portToTest = GetPorts(graph, networkInterface).FirstOrDefault(p => p.Name == port.Name);

                if (null == portToTest)
                {
                    graph.AddEdge(port);
                }
            }
        }

        public static void AddTransmissionMedium(ISolutionGraph graph, [NotNull] Plug plug,
            [NotNull] ITransmissionMedium transmissionMedium)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == plug)
            {
                throw new ArgumentNullException(nameof(plug));
            }
            if (transmissionMedium == null)
            {
                throw new ArgumentNullException(nameof(transmissionMedium));
            }
            // The plug must be in the graph, but it is only validated here; no edge between plug
            // and medium is created by this method.
            if (!graph.ExistsIdentifiable(plug))
            {
                throw new SolutionGraphException("plug does exist");
            }
            // A medium that is already in the graph is left untouched. Otherwise a new node is
            // created and added instead of the argument.
            if (!graph.ExistsIdentifiable(transmissionMedium))
            {
                // A Cable is rebuilt from its Mlfb and Length, and a WirelessLan is created fresh.
                // Any other medium type falls through and the passed object itself is added.
                if (transmissionMedium is Cable)
                {
                    var cable = transmissionMedium as Cable;
                    transmissionMedium = SolutionFactory.CreateCable(cable.Mlfb, cable.Length);
                }
                else if (transmissionMedium is WirelessLan)
                {
                    transmissionMedium = SolutionFactory.CreateWirelessLan();
                }
                graph.AddNode(transmissionMedium);
            }
        }

        public static void Connect(ISolutionGraph graph, IConnector source, ITransmissionMedium target)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            // Both ends must already be graph nodes before the physical connection edge between
            // them is built.
            if (!graph.ExistsIdentifiable(source))
            {
                throw new SolutionGraphException("connector does not exist");
            }
            if (!graph.ExistsIdentifiable(target))
            {
                throw new SolutionGraphException("transmission medium does not exist");
            }
            // The edge is created first and then checked with ExistsIdentifiableAssociation. A
            // second Connect call for the same connector and medium therefore throws instead of
            // adding a parallel edge.
            var physicalConnection = SolutionFactory.CreatePhysicalConnection(source, target as Identifiable);
            if (graph.ExistsIdentifiableAssociation(physicalConnection))
            {
                throw new SolutionGraphException("physical connection exists");
            }
            graph.AddEdge(physicalConnection);
        }

        public static void Connect(ISolutionGraph graph, INetworkInterface source, ITransmissionMedium target)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            // This overload links an interface straight to a medium with no connector in between.
            // The interface is checked through its Identifiable view because INetworkInterface is
            // only an interface type.
            if (!graph.ExistsIdentifiable(source as Identifiable))
            {
                throw new SolutionGraphException("connector does not exist");
            }
            if (!graph.ExistsIdentifiable(target))
            {
                throw new SolutionGraphException("transmission medium does not exist");
            }
            // As in the connector overload, a duplicate edge from this interface to this medium
            // throws SolutionGraphException.
            var physicalConnection = SolutionFactory.CreatePhysicalConnection(source, target as Identifiable);
            if (graph.ExistsIdentifiableAssociation(physicalConnection))
            {
                throw new SolutionGraphException("physical connection exists");
            }
            graph.AddEdge(physicalConnection);
        }

        public static void Connect(ISolutionGraph graph, Port port, IConnector connector)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            // Both the port edge and the connector node must exist.
            if (!graph.ExistsIdentifiableAssociation(port))
            {
                throw new SolutionGraphException("port does not exist");
            }
            if (!graph.ExistsIdentifiable(connector))
            {
                throw new SolutionGraphException("connector does not exist");
            }
            // No new edge is created here; plugging a port only changes the port edge's Target to
            // the connector.
            port.Target = connector;
        }

        public static void Connect(ISolutionGraph graph, [NotNull] NetworkInterface networkInterface,
            [NotNull] Network network)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            if (null == network)
            {
                throw new ArgumentNullException(nameof(network));
            }
            if (!graph.ExistsIdentifiable(networkInterface))
            {
                throw new SolutionGraphException("network interface does not exist");
            }
            if (!graph.ExistsIdentifiable(network))
            {
                throw new SolutionGraphException("network does not exist");
            }
            // An interface joins a network through a LogicalConnection edge from the interface to
            // the network. A second identical edge is refused.
            var logicalConnection = SolutionFactory.CreateLogicalConnection(networkInterface, network);
            if (graph.ExistsIdentifiableAssociation(logicalConnection))
            {
                throw new SolutionGraphException("logical connection exists");
            }
            graph.AddEdge(logicalConnection);
        }

        public static Network CreateNetworkInLocalGraph(ISolutionGraph graph, string networkType,
            CultureInfo currentCulture, IProductService productService = null)
        {
            // "Profinet" networks are created with type "Ethernet". GetNetworks likewise returns
            // both types when asked for "Ethernet".
            if (networkType == "Profinet")
            {
                networkType = "Ethernet";
            }

            var network = SolutionFactory.CreateNetwork(networkType);
            // If no product service is passed, it is resolved from the global ServiceLocator,
            // which must be configured at that point.
            productService = productService ?? ServiceLocator.Current.GetInstance<IProductService>();
            // The display name comes from SolutionProductHelper using the graph, the product
            // service and the culture. It is set before the network is added to the solution.
            network.Name =
                SolutionProductHelper.CreateNetworkName(graph, productService, networkType, currentCulture);
            // The network is added through the solution object rather than graph.AddNode.
            graph.GetSolution().Add(network, graph);
            return network;
        }

        public static void Disconnect(ISolutionGraph graph, [NotNull] NetworkInterface networkInterface)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            // Disconnecting from whatever network means clearing Address, SubnetMask and
            // RunningMode on the interface and removing its logical connection. No graph-existence
            // checks are made here.
            ResetLogicalNetworkingProperties(graph, networkInterface);
        }

        public static void Disconnect(ISolutionGraph graph,
            [NotNull] NetworkInterface networkInterface, Network network)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            if (null == network)
            {
                throw new ArgumentNullException(nameof(network));
            }
            if (!graph.ExistsIdentifiable(networkInterface))
            {
                throw new SolutionGraphException("network interface does not exist");
            }
            if (!graph.ExistsIdentifiable(network))
            {
                throw new SolutionGraphException("network does not exist");
            }
            // Only the first logical connection from this interface to this network is removed. If
            // there is none, the call does nothing.
            var logicalConnection = graph
                .GetIdentifiableAssociations<LogicalConnection>()
                .FirstOrDefault(ia => (NetworkInterface) ia.Source == networkInterface && (Network) ia.Target == network);
            if (null != logicalConnection)
            {
                graph.Remove(logicalConnection);
            }
        }

        public static void Disconnect(ISolutionGraph graph,
            [NotNull] NetworkInterface networkInterface, [NotNull] ITransmissionMedium medium)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            if (medium == null)
            {
                throw new ArgumentNullException(nameof(medium));
            }
            if (!graph.ExistsIdentifiable(networkInterface))
            {
                throw new SolutionGraphException("network interface does not exist");
            }
            // The medium is handled through its INode view so that the reference comparison in the
            // lookup below matches the edge's Target.
            INode mediumNode = medium;
            if (!graph.ExistsIdentifiable(mediumNode))
            {
                throw new SolutionGraphException("transmission medium does not exist");
            }
            // Only edges whose Source is the interface itself match. Physical connections that
            // leave from a connector owned by the interface have a connector as Source and are not
            // removed here.
            var physicalConnection = graph.GetIdentifiableAssociations<PhysicalConnection>().FirstOrDefault(
                ia => ia.Source as NetworkInterface == networkInterface && ia.Target == mediumNode);
            if (null != physicalConnection)
            {
                graph.Remove(physicalConnection);
            }
        }

        public static void DisconnectAndRemoveNetworkInterface(ISolutionGraph solutionGraph,
            NetworkInterface networkInterface)
        {
            // An interface without a logical connection skips straight to removal.
            var network = GetNetwork(solutionGraph, networkInterface);
            if (null != network)
            {
                // The logical connection is removed before counting, otherwise the interface being
                // deleted would still be found and the network would never be treated as empty.
                Disconnect(solutionGraph, networkInterface, network);
                // The network is deleted once the last interface reachable from it has gone.
                // Example: two interfaces share a network; removing the first keeps the network,
                // removing the second deletes it as well.
                if (!GetNetworkInterfaces(solutionGraph, network).Any())
                {
                    solutionGraph.Remove(network);
                }
            }
            solutionGraph.Remove(networkInterface);
        }

        public static void DisconnectAndRemovePort(ISolutionGraph solutionGraph, Port port,
            NetworkInterface networkInterface)
        {
            // A port without a connector has no media to clean up, so only the port edge is
            // removed.
            if (port.Connector != null)
            {
                // Each medium reachable from the port's connector is first disconnected from the
                // interface's direct physical connection, if any, and then deleted from the graph.
                foreach (var transmissionMedium in GetTransmissionMediums(solutionGraph, port.Connector))
                {
                    Disconnect(solutionGraph, networkInterface, transmissionMedium);
                    solutionGraph.Remove(transmissionMedium);
                }
            }
            solutionGraph.Remove(port);
        }

        public static IPAddress FindNextFreeIpInNetwork(ISolutionGraph graph, Network network)
        {
            // Only interfaces logically connected to the network with a non-empty Address take
            // part.
            var networkInterfacesWithIp =
                GetConnectedNetworkInterfaces(graph, network).Where(np => !string.IsNullOrEmpty(np.Address))
                    .ToList();
            // The fixed address is always appended to the taken addresses. The list is therefore
            // never empty, the Max call below cannot fail on an empty sequence, and that address
            // is never handed out.
            var ipAdressesAsStrings = networkInterfacesWithIp.Select(nwif => nwif.Address)
                .Where(address => !string.IsNullOrEmpty(address))
                .Concat(new[] {"192.168.0.1"}).ToList();
            var ipAdressesMax = ipAdressesAsStrings.Max(address => address);
            var ipAdressesForMethod = ipAdressesAsStrings.Select(IPAddress.Parse);
            // The subnet mask comes from the first interface that has one set. If none is set, the
            // class C mask from IpAddressHelper is used.
            var anyPresent = networkInterfacesWithIp.FirstOrDefault(ifnw => !string.IsNullOrEmpty(ifnw.SubnetMask));
            var subnetMask = anyPresent == null
                ? IpAddressHelper.SubnetMasks.ClassC
                : IPAddress.Parse(anyPresent.SubnetMask);
            IpAddressHelper.GetMaxAddress(IPAddress.Parse(ipAdressesMax), subnetMask);
            // The search itself is done by IpAddressHelper over the taken addresses with the
            // chosen mask.
            var result = IpAddressHelper.FindNextFreeIp(ipAdressesForMethod, null, subnetMask);
            return result;
        }

        public static Article GetArticleForNetworkInterface(ISolutionGraph graph,
            NetworkInterface networkInterface)
        {
            // The article is the interface's parent in the graph as found by GetParent.
            return graph.GetParent<Article>(networkInterface);
        }

        public static IEnumerable<Article> GetConnectedArticles(ISolutionGraph graph, Network network)
        {
            // For each interface logically connected to the network, every Article node with an
            // edge into that interface is yielded. An article with several connected interfaces
            // appears once per interface.
            return GetConnectedNetworkInterfaces(graph, network)
                // ReSharper disable once PossibleMultipleEnumeration
                .SelectMany(networkInterface =>
                    graph.GetNodesFromIncomingEdges<Article>(networkInterface));
        }

        /// <summary>
        /// Gets all connected article slaves of the associated network.
        /// </summary>
        /// <param name="graph">The graph of the network.</param>
        /// <param name="asiNetwork">The network to get all slaves of.</param>
        /// <returns>Returns all articles connected to the network.</returns>
        public static IEnumerable<Article> GetConnectedAsiSlavesArticle(ISolutionGraph graph, Network asiNetwork)
        {
            // A null graph throws, but a null network is tolerated and yields an empty list.
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == asiNetwork)
            {
                return new List<Article>();
            }
            // Several slave interfaces can sit on one article, so Distinct keeps each article only
            // once. ToList fixes the result at call time.
            return GetSlaveNetworkInterfaces(graph, asiNetwork)
                .Select(nInterface => GetArticleForNetworkInterface(graph, nInterface)).Distinct().ToList();
        }

        public static IEnumerable<Device> GetConnectedDevices(this ISolutionGraph graph, Network network)
        {
            // The search goes breadth-first over incoming nodes from the network, so devices that
            // reach it only indirectly, through interfaces and further nodes, are included.
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, network).OfType<Device>();
        }

        public static IEnumerable<Device> GetConnectedDevices(ISolutionGraph solutionGraph,
            ITransmissionMedium transmissionMedium)
        {
            // The result has one entry per interface reachable from the medium, without
            // de-duplication. A device with two interfaces on the medium therefore appears twice.
            return GetNetworkInterfaces(solutionGraph, transmissionMedium)
                .Select(networkInterface => GetDeviceForNetworkInterface(solutionGraph, networkInterface));
        }

        public static IEnumerable<NetworkInterface> GetConnectedNetworkInterfaces(this ISolutionGraph graph,
            Network network)
        {
            // Only direct LogicalConnection edges into the network are followed, unlike
            // GetNetworkInterfaces(Network), which searches breadth-first. The result is lazy, so
            // it reflects the graph at enumeration time.
            var logicalConnections = graph.GetIncomingEdges(network).OfType<LogicalConnection>();
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return logicalConnections.Select(connection => connection.NetworkInterface);
        }

        public static IEnumerable<Tuple<IConnector, PhysicalConnection>> GetConnectors(this ISolutionGraph graph,
            ITransmissionMedium transmissionMedium)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (transmissionMedium == null)
            {
                throw new ArgumentNullException(nameof(transmissionMedium));
            }
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return
                graph.GetIncomingEdges(transmissionMedium)
                    .OfType<PhysicalConnection>()
                    .Where(edge => edge.Source is IConnector)
                    .Select(edge => new Tuple<IConnector, PhysicalConnection>(edge.Source as IConnector, edge));
        }

        public static Device GetDeviceForNetworkInterface(this ISolutionGraph graph, NetworkInterface networkInterface)
        {
            return graph.GetParent<Device>(networkInterface);
        }

        public static Device GetDeviceForPort(this ISolutionGraph graph, Port port)
        {
            // The device is found through the port's NetworkInterface property; the port edge
            // itself is not followed.
            return GetDeviceForNetworkInterface(graph, port.NetworkInterface);
        }

        public static Port GetFirstLevelPort(ISolutionGraph graph, IConnector connector)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            // The graph lookups below need the connector as an Identifiable node; any other
            // IConnector implementation throws.
            if (!(connector is Identifiable))
            {
                throw new Exception("connector is not from type Identifiable");
            }

            var connecorIdentifiable = (Identifiable) connector;
            // The connector must have a parent interface, and that interface must own at least one
            // port; otherwise a plain Exception is thrown.
            var networkInterface = graph.GetParent<NetworkInterface>(connecorIdentifiable);
            if (null == networkInterface)
            {
                throw new Exception("no network interface for existing connector");
            }

            var networkInterfaceports = GetPorts(graph, networkInterface).ToList();
            if (networkInterfaceports == null || !networkInterfaceports.Any())
            {
                throw new Exception("Network interface has no ports");
            }

            // The search walks incoming edges breadth-first from the connector and returns the
            // first Port that belongs to the connector's own interface, or null. This skips ports
            // of other interfaces reached through shared media.
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingEdges(graph, connecorIdentifiable)
                .OfType<Port>().FirstOrDefault(networkInterfaceports.Contains);
        }

        public static int GetFirstMissingPortSort(this ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // The result is the smallest non-negative Sort value not used by the interface's
            // ports. Example: ports sorted 0, 1 and 3 give 2; an interface with no ports gives 0.
            var allPorts = GetPorts(solutionGraph, networkInterface).ToList();
            var result = 0;
            while (allPorts.Any(p => p.Sort == result))
            {
                result++;
            }
            return result;
        }

        public static LogicalConnection GetLogicalConnection(this ISolutionGraph solutionGraph,
            NetworkInterface networkInterface)
        {
            // Only the first outgoing logical connection is used, so an interface is treated as
            // belonging to at most one network.
            return solutionGraph.GetOutgoingEdges(networkInterface)
                .OfType<LogicalConnection>().FirstOrDefault();
        }

        public static IEnumerable<LogicalConnection> GetLogicalConnections(ISolutionGraph graph, Network network)
        {
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return
                graph.GetIncomingEdges(network)
                    .OfType<LogicalConnection>();
        }

        public static IEnumerable<Device> GetMasterDevices(ISolutionGraph graph,
            IProductService productService, Network network, Device selectedDevice)
        {
            // Only the literal type "Ethernet" takes this IO-controller path. Any other type,
            // "Profinet" included, uses the master running mode instead.
            if (network.NetworkType == "Ethernet")
            {
                // On Ethernet a selected device is required.
                if (null == selectedDevice)
                {
                    throw new ArgumentNullException(nameof(selectedDevice));
                }
                // If the selected device is itself the IO controller of some connected device, it
                // is the only master. Otherwise its own IO controller is the master, and if it has
                // none the result is empty.
                if (GetConnectedDevices(graph, network).Any(
                    d => IoControllerHelper.GetCurrentIoController(graph, productService, d) == selectedDevice))
                {
                    return Enumerable.Repeat(selectedDevice, 1);
                }
                var selectedDeviceIoController =
                    IoControllerHelper.GetCurrentIoController(graph, productService, selectedDevice);
                if (null != selectedDeviceIoController)
                {
                    return Enumerable.Repeat(selectedDeviceIoController, 1);
                }
                return Enumerable.Empty<Device>();
            }
            // On other network types, the masters are the devices that own interfaces in the
            // master running mode for that network type.
            var masterAsList = GetMasterNetworkInterfaces(graph, network).ToList();
            if (!masterAsList.Any())
            {
                return Enumerable.Empty<Device>();
            }
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return masterAsList.Select(ni => GetDeviceForNetworkInterface(graph, ni)).ToList();
        }

        /// <summary>
        /// The masters of a network when no device is selected: on Ethernet the IO controllers of its connected
        /// devices, on other network types the devices of its master running-mode interfaces.
        /// </summary>
        public static IEnumerable<Device> GetMasterDevices(ISolutionGraph graph, IProductService productService, Network network)
        {
            if (network.NetworkType == "Ethernet")
            {
                // Each connected device is mapped to its current IO controller. Devices without
                // one are dropped, and a controller shared by several devices appears once.
                return GetConnectedDevices(graph, network)
                    .Select(device => IoControllerHelper.GetCurrentIoController(graph, productService, device))
                    .Where(ioController => null != ioController)
                    .Distinct()
                    .ToList();
            }
            return GetMasterNetworkInterfaces(graph, network).Select(ni => GetDeviceForNetworkInterface(graph, ni)).ToList();
        }

        public static IEnumerable<NetworkInterface> GetMasterNetworkInterfaces(ISolutionGraph graph, Network network)
        {
            // The expected running mode depends on the network type; the comparison is by equality
            // with each interface's RunningMode.
            var runningMode = RunningModes.GetMaster(network.NetworkType);
            return
                GetConnectedNetworkInterfaces(graph, network)
                    .Where(port => port.RunningMode == runningMode);
        }

        /// <summary>
        /// Gets neighbor of <see cref="IConnector" /> for given <see cref="IConnector" />.
        /// </summary>
        /// <param name="graph"><see cref="ISolutionGraph" /> This method operates on</param>
        /// <param name="connector"><see cref="IConnector" /> to get neighbors of</param>
        /// <returns>All neigbor <see cref="IConnector" />s of given <see cref="IConnector" /></returns>
        public static List<Tuple<IConnector, PhysicalConnection>> GetNeighborConnectors(ISolutionGraph graph,
            IConnector connector)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            // Only connections that actually reach a medium count. A connector with none of these
            // has no neighbours and gets an empty list.
            var physicalConnections = GetPhysicalConnections(graph, connector).Where(conn => conn.TransmissionMedium != null).ToList();
            if (!physicalConnections.Any())
            {
                return new List<Tuple<IConnector, PhysicalConnection>>();
            }
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            var connectors = physicalConnections.SelectMany(physicalConnection => GetConnectors(graph, physicalConnection.TransmissionMedium)).ToList();
            // The connector itself is excluded. A neighbour sharing two media with it appears once
            // per shared medium.
            return connectors.Where(tuple => tuple.Item1 != connector).ToList();
        }

        public static Network GetNetwork(this ISolutionGraph graph,
            [NotNull] NetworkInterface networkInterface)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            // Null means the interface has no logical connection, which IsConnected relies on.
            return GetLogicalConnection(graph, networkInterface)?.Network;
        }

        public static NetworkInterface GetNetworkInterface(ISolutionGraph graph,
            [NotNull] PhysicalConnection physicalConnection)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == physicalConnection)
            {
                throw new ArgumentNullException(nameof(physicalConnection));
            }
            // The interface is the graph parent of the connection's Source, which is normally a
            // connector.
            return graph.GetParent<NetworkInterface>(physicalConnection.Source);
        }

        public static NetworkInterface GetNetworkInterface(ISolutionGraph graph, Port port)
        {
            // The port's NetworkInterface property wins; the graph parent of its Source is used
            // only when that property is null.
            if (null != port.NetworkInterface)
            {
                return port.NetworkInterface;
            }
            return graph.GetParent<NetworkInterface>(port.Source);
        }

        public static IEnumerable<NetworkInterface> GetNetworkInterfaces(ISolutionGraph graph,
            ITransmissionMedium transmissionMedium)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (transmissionMedium == null)
            {
                throw new ArgumentNullException(nameof(transmissionMedium));
            }
            // Interfaces are found breadth-first over incoming nodes from the medium, so those
            // attached through connectors are included.
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, transmissionMedium)
                .OfType<NetworkInterface>();
        }

        public static IEnumerable<NetworkInterface> GetNetworkInterfaces(ISolutionGraph graph,
            [NotNull] Network network)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == network)
            {
                throw new ArgumentNullException(nameof(network));
            }
            // This is a breadth-first search, unlike GetConnectedNetworkInterfaces, which only
            // reads direct logical connections. It is used where any interface reaching the
            // network matters.
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, network).OfType<NetworkInterface>();
        }

        public static IEnumerable<NetworkInterface> GetNetworkInterfaces(ISolutionGraph graph, Slot slot,
            IEnumerable<string> networkTypes)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == slot)
            {
                throw new ArgumentNullException(nameof(slot));
            }
            var allNetworkInterfaces = new List<NetworkInterface>();
            // Articles in the slot are collected through GetArticlesAll with both flags false, and
            // their interfaces are gathered into one list.
            var articlesAll = slot.GetArticlesAll(graph, false, false);
            foreach (var article in articlesAll)
            {
                allNetworkInterfaces.Add(article.GetNetworkInterfaces(graph));
            }
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return
                allNetworkInterfaces.Distinct()
                    .Where(
                        networkInterface =>
                        !networkInterface.IsVirtual && networkTypes.Contains(networkInterface.NetworkType)).ToList();
        }

        public static IEnumerable<NetworkInterface> GetNetworkInterfaces(ISolutionGraph solutionGraph,
            Article article,
            IEnumerable<string> networkTypes, bool withVirtual = false)
        {
            // Virtual interfaces are excluded unless withVirtual is true. The type filter always
            // applies.
            return article.GetNetworkInterfaces(solutionGraph)
                .Where(
                    networlInterface =>
                    networkTypes.Contains(networlInterface.NetworkType) &&
                    (withVirtual || !networlInterface.IsVirtual)).ToList();
        }

        public static IEnumerable<Network> GetNetworks(ISolutionGraph graph, string networkType)
        {
            // Asking for "Ethernet" also returns networks stored with type "Profinet". Every other
            // type must match exactly.
            if (networkType == "Ethernet")
            {
                return graph.GetIdentifiables<Network>().Where(n => n.NetworkType == networkType ||
                                                                    n.NetworkType == "Profinet");
            }
            return graph.GetIdentifiables<Network>().Where(n => n.NetworkType == networkType);
        }

        public static PhysicalConnection GetPhysicalConnection(this ISolutionGraph solutionGraph,
            NetworkInterface networkInterface)
        {
            // Only the first outgoing physical connection of the interface is returned, or null if
            // there is none.
            return solutionGraph.GetOutgoingEdges(networkInterface).OfType<PhysicalConnection>()
                .FirstOrDefault();
        }

        public static IEnumerable<PhysicalConnection> GetPhysicalConnections(this ISolutionGraph graph,
            IConnector connector)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }

            // The connector is read through its Identifiable view, and only outgoing
            // PhysicalConnection edges are kept.
            return graph.GetOutgoingEdges(connector as Identifiable).OfType<PhysicalConnection>();
        }

        public static IEnumerable<PhysicalConnection> GetPhysicalConnections(this ISolutionGraph graph,
            ITransmissionMedium transmissionMedium)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (transmissionMedium == null)
            {
                throw new ArgumentNullException(nameof(transmissionMedium));
            }
            // ReSharper disable once PossibleMultipleEnumeration
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return
                graph.GetIncomingEdges(transmissionMedium).OfType<PhysicalConnection>();
        }

        public static IEnumerable<PhysicalConnection> GetPhysicalConnections(this ISolutionGraph graph, Port port)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            // Outgoing edges are searched breadth-first from the port's connector, so physical
            // connections beyond the first hop can be included.
            if (port.Connector != null)
            {
                // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
                return
                    Search<IGraph, INode, IEdge>.BreathFirst.OutgoingEdges(graph, port.Connector)
                        .OfType<PhysicalConnection>();
            }
            // A port without a connector yields null rather than an empty sequence, so callers
            // must check before enumerating.
            return null;
        }

        public static Port GetPort(ISolutionGraph graph, IConnector connector)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            var ports = graph.GetIncomingEdges(connector as Identifiable).OfType<Port>().ToList();
            // A connector must have exactly one incoming port. Zero or several ports throw
            // SolutionGraphException.
            if (ports.Count != 1)
            {
                throw new SolutionGraphException("connector can be connected only with one port.");
            }
            return ports.FirstOrDefault();
        }

        public static Port GetPort(ISolutionGraph graph, PhysicalConnection physicalConnection)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == physicalConnection)
            {
                throw new ArgumentNullException(nameof(physicalConnection));
            }
            // The port is found through the connection's Source, normally a connector. The same
            // one-port rule applies as in the connector overload.
            List<Port> ports =
                graph.GetIncomingEdges(physicalConnection.Source).Where(edge => edge is Port).OfType<Port>().ToList();
            if (ports.Count != 1)
            {
                throw new SolutionGraphException("connector can be connected only with one port.");
            }
            return ports.FirstOrDefault();
        }

        public static IEnumerable<Port> GetPorts(this ISolutionGraph graph, [NotNull] Port port)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            // An unplugged port, whose Source equals its Target, has nothing beyond it, so it
            // gives an empty list.
            if (port.Source == port.Target)
            {
                return new List<Port>();
            }
            var allPorts = new List<Port>();
            // ReSharper disable once PossibleMultipleEnumeration
            foreach (var p in graph.GetOutgoingEdges(port.Target).ToList().OfType<Port>())
            {
                allPorts.AddRange(GetPorts(graph, p));
            }
            return allPorts;
        }

        public static IEnumerable<Port> GetPorts(this ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return
                solutionGraph.GetOutgoingEdges(networkInterface)
                    .OfType<Port>();
        }

        public static IEnumerable<Port> GetPorts(this ISolutionGraph solutionGraph,
            ITransmissionMedium transmissionMedium)
        {
            // Each physical connection into the medium is mapped to its port through GetPort. That
            // call throws if a connection's source does not have exactly one port.
            return GetPhysicalConnections(solutionGraph, transmissionMedium)
                .Select(physicalConnection => GetPort(solutionGraph, physicalConnection));
        }

        /// <summary>
        /// Gets all slave network interfaces connected to the associated network.
        /// </summary>
        /// <param name="graph">The graph of the network.</param>
        /// <param name="network">The network to get all slaves of.</param>
        /// <returns>Returns all slave network interfaces connected to the network.</returns>
        public static IEnumerable<NetworkInterface> GetSlaveNetworkInterfaces(ISolutionGraph graph, Network network)
        {
            // Works like GetMasterNetworkInterfaces, but with the slave running mode for the
            // network type.
            var runningMode = RunningModes.GetSlave(network.NetworkType);
            return
                GetConnectedNetworkInterfaces(graph, network)
                    .Where(port => port.RunningMode == runningMode);
        }

        public static IEnumerable<ITransmissionMedium> GetTransmissionMediums(this ISolutionGraph graph,
            IConnector connector)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            // Media are found breadth-first over outgoing nodes from the connector.
            return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, connector as Identifiable)
                .OfType<ITransmissionMedium>();
        }

        public static bool IsAddressInUse(ISolutionGraph graph, Network network, string addressToCheck)
        {
            // Addresses are compared as exact strings, so the same address written with different
            // formatting is not detected as in use.
            return
                GetConnectedNetworkInterfaces(graph, network).Where(np => !string.IsNullOrEmpty(np.Address))
                    .Any(nwif => nwif.Address == addressToCheck);
        }

        public static bool IsConnected(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            if (solutionGraph == null)
            {
                throw new ArgumentNullException(nameof(solutionGraph));
            }
            if (null == networkInterface)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            // Connected means that the interface has a logical connection to a network; physical
            // wiring is not considered.
            return null != GetNetwork(solutionGraph, networkInterface);
        }

        public static bool IsPortOccupied(ISolutionGraph graph, [NotNull] Port port)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            // Only a port pointing at a connector can be occupied. An unplugged port, or one
            // pointing at something else, returns false.
            if (!(port.Target is IConnector))
            {
                return false;
            }
            // The port is occupied when every physical connection of its connector reaches a
            // medium. All returns true on an empty sequence, so a connector with no physical
            // connections also counts as occupied.
            return
                GetPhysicalConnections(graph, (IConnector) port.Target)
                    .All(physicalConnection => physicalConnection.TransmissionMedium != null);
        }

        #endregion

        #region support methods

        private static void RemoveKeyValuePair(GraphElement element, string key)
        {
            // An empty or null key is ignored instead of being passed to SetProperty.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // The property is cleared by setting its value to null.
            element.SetProperty(key, null, true);
        }

        public static void RemoveNetworkInterface(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            solutionGraph.Remove(networkInterface);
        }

        public static void ReplaceConnector(this ISolutionGraph graph, Port port, IConnector connector,
            List<PhysicalConnection> newConnectorConnection)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            // The replacement connector must be new to the graph.
            if (graph.Exists(connector as Identifiable))
            {
                throw new SolutionGraphException("new connector exist in graph.");
            }
            // The old connector is reached through the port, and its physical connections are
            // collected. The port must have a connector, because GetPhysicalConnections returns
            // null otherwise.
            var physicalConnections = GetPhysicalConnections(graph, port).ToList();
            if (physicalConnections == null || !physicalConnections.Any())
            {
                throw new SolutionGraphException("old connector has no physical connections.");
            }
            // If fewer new connections are supplied than the old connector has media, the method
            // returns without changing anything. This keeps every medium reattached.
            if (newConnectorConnection.Count < physicalConnections.Count(conn => conn.TransmissionMedium != null))
            {
                return;
            }
            var transmissionMediums = physicalConnections.Where(conn => conn.TransmissionMedium != null)
                .Select(conn => conn.TransmissionMedium).ToList();
            // The media of the old connector go into a pool, from which each new connection takes
            // one while any remain.
            var pool = new Stack<ITransmissionMedium>();
            pool.Push(transmissionMediums);
            // Each old connection is detached by pointing its Target back at its own Source before
            // the old connector is removed.
            foreach (var item in physicalConnections)
            {
                item.Target = item.Source;
            }
            var physicalConnectionForFormerSource = physicalConnections.FirstOrDefault();
            if (null == physicalConnectionForFormerSource)
            {
                return;
            }
            // The Source of the first old connection is taken as the old connector and removed
            // from the graph.
            var formerSource = physicalConnectionForFormerSource.Source;
            graph.Remove(formerSource);
            // A new connection already in the graph throws. Connections beyond the number of
            // pooled media are added without a medium.
            foreach (var connection in newConnectorConnection)
            {
                if (graph.Exists(connection))
                {
                    throw new SolutionGraphException("physical connection exist in graph.");
                }
                if (pool.Any())
                {
                    var mdia = pool.Pop();
                    connection.Target = mdia;
                }
                graph.AddEdge(connection);
            }
            // A plain Connector becomes a graph node. A Plug is added as an article to the
            // "NetworkArticle" container, which must exist; any other type throws.
            if (connector is Connector)
            {
                graph.AddNode(connector as Identifiable);
            }
            else if (connector is Plug)
            {
                var articleContainer = graph.GetArticleContainer("NetworkArticle");
                if (null == articleContainer)
                {
                    throw new SolutionGraphException("articleContainer is null");
                }
                ArticleContainerHelper.AddArticles(graph, articleContainer, new Article[] {connector as Plug}, true);
            }
            else
            {
                throw new SolutionGraphException("connector has wrong type.");
            }
            // The port is re-pointed last, once the new connector is in the graph.
            port.Target = connector as Identifiable;
        }

        public static void ResetDc24VoltNetworkingProperties(this ISolutionGraph solutionGraph,
            NetworkInterface networkInterface)
        {
            if (null == networkInterface)
            {
                return;
            }

            // Unlike ResetLogicalNetworkingProperties, this only drops the logical connection and
            // keeps Address, SubnetMask and RunningMode. A null interface or a missing connection
            // does nothing.
            var logicalConnection = GetLogicalConnection(solutionGraph, networkInterface);
            if (null == logicalConnection)
            {
                return;
            }
            solutionGraph.Remove(logicalConnection);
        }

        public static void ResetLogicalNetworkingProperties(this ISolutionGraph solutionGraph,
            NetworkInterface networkInterface)
        {
            if (null == networkInterface)
            {
                return;
            }

            // Address, SubnetMask and RunningMode are cleared before the connection is removed.
            // The properties are reset even when the interface was not connected.
            RemoveKeyValuePair(networkInterface, "Address");
            RemoveKeyValuePair(networkInterface, "SubnetMask");
            RemoveKeyValuePair(networkInterface, "RunningMode");

            var logicalConnection = GetLogicalConnection(solutionGraph, networkInterface);

            if (null == logicalConnection)
            {
                return;
            }
            solutionGraph.Remove(logicalConnection);
        }

        public static void ResetPhysicalNetworkingProperties(this ISolutionGraph graph,
            ITransmissionMedium transmissionMedium,
            out List<Device> devices)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (transmissionMedium == null)
            {
                throw new ArgumentNullException(nameof(transmissionMedium));
            }
            // Devices are collected for every connector found on the medium. The list can contain
            // duplicates and nulls.
            devices = new List<Device>();
            // ReSharper disable once PossibleMultipleEnumeration
            foreach (var p in GetPhysicalConnections(graph, transmissionMedium)
                .ToList()
                .Select(physicalConnection => new
                {
                    PhysicalConnection = physicalConnection,
                    ConnectionSource = physicalConnection.Source,
                    ConnectedCount = physicalConnection.Source is IConnector
                        ? GetPhysicalConnections(graph, physicalConnection.Source as IConnector)
                            .Count(conn => conn.TransmissionMedium != null)
                        : 1
                })
                .ToList())
            {
                // An interface wired directly to the medium is unplugged by re-targeting that
                // connection to the interface itself.
                if (p.ConnectionSource is NetworkInterface)
                {
                    graph.ReplugWithNewTarget(p.PhysicalConnection, p.ConnectionSource);
                }
                else if (p.ConnectionSource is IConnector)
                {
                    devices.Add(graph.GetParent<Device>(p.ConnectionSource));
                    // A connector that reaches at most this one medium is removed entirely.
                    // Example: ConnectedCount 1 removes the connector, while ConnectedCount 2 only
                    // re-targets its connection to this medium so that its other medium stays
                    // wired.
                    if (0 == p.ConnectedCount || 1 == p.ConnectedCount)
                    {
                        graph.Remove(p.ConnectionSource);
                    }
                    else if (1 < p.ConnectedCount)
                    {
                        graph.ReplugWithNewTarget(p.PhysicalConnection, p.ConnectionSource);
                    }
                }
                else
                {
                    // A source that is neither an interface nor a connector throws. Changes made
                    // earlier in the loop remain.
                    throw new SolutionGraphException("unknown connection source.");
                }
            }
            // The medium is removed last, and only if it is still in the graph.
            if (graph.Exists(identifiable => identifiable == (Identifiable) transmissionMedium))
            {
                graph.Remove(transmissionMedium);
            }
        }

        /// <summary>
        /// Unplugs a port. The port's connector is removed, and neighbour connectors on the same
        /// media are removed or detached depending on how many media they still reach. The port is
        /// then pointed back at its own source. Devices on both ends are returned in devices.
        /// </summary>
        /// <summary>
        /// Resets the physical wiring of every port of the device's network interfaces (as for a single port) and
        /// gives the devices that this touched, each once.
        /// </summary>
        public static void ResetPhysicalNetworkingProperties(this ISolutionGraph graph, Device device,
            out List<Device> devices)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == device)
            {
                throw new ArgumentNullException(nameof(device));
            }
            // Ports of all the device's interfaces are collected up front, so re-plugging inside
            // the loop does not change the set being walked.
            var touchedDevices = new List<Device>();
            var ports = device.GetNetworkInterfaces(graph).SelectMany(networkInterface => GetPorts(graph, networkInterface)).ToList();
            foreach (var port in ports)
            {
                ResetPhysicalNetworkingProperties(graph, port, out var portDevices);
                // Devices reported for each port are merged, skipping nulls and devices already
                // recorded, so every touched device appears once.
                touchedDevices.AddRange(portDevices.Where(portDevice => portDevice != null && !touchedDevices.Contains(portDevice)));
            }
            devices = touchedDevices;
        }

        public static void ResetPhysicalNetworkingProperties(this ISolutionGraph graph, Port port,
            out List<Device> devices)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (null == port)
            {
                throw new ArgumentNullException(nameof(port));
            }
            devices = new List<Device>();
            // An already unplugged port returns at once with an empty device list.
            if (port.Source == port.Target)
            {
                return;
            }
            var connectorListToRemove = new List<IConnector>();
            // The port's connector must not be null here, because GetNeighborConnectors throws
            // ArgumentNullException for a null connector.
            var neighborConnectors = GetNeighborConnectors(graph, port.Connector);
            if (neighborConnectors != null && neighborConnectors.Any())
            {
                // Each neighbour's count of connections that reach a medium is captured before any
                // neighbour is changed.
                foreach (var neighborConnector in neighborConnectors.Select(neighborConnector => new
                {
                    NeighborConnector = neighborConnector.Item1,
                    MediaConnection = neighborConnector.Item2,
                    ConnectedCount =
                        GetPhysicalConnections(graph, neighborConnector.Item1)
                            .Count(conn => conn.TransmissionMedium != null)
                })
                    .ToList())
                {
                    // A neighbour found through a shared medium must itself reach at least one
                    // medium, otherwise the graph is inconsistent and this throws.
                    if (0 == neighborConnector.ConnectedCount)
                    {
                        throw new SolutionGraphException("An affiliated connector has no transmission medium.");
                    }
                    devices.Add(graph.GetParent<Device>(neighborConnector.NeighborConnector));
                    // A neighbour with a single medium loses that medium's only use and is queued
                    // for removal. A neighbour with several media keeps them, and only its edge to
                    // the shared medium is re-targeted at its own source.
                    if (1 == neighborConnector.ConnectedCount)
                    {
                        connectorListToRemove.Add(neighborConnector.NeighborConnector);
                    }
                    else if (1 < neighborConnector.ConnectedCount)
                    {
                        graph.ReplugWithNewTarget(neighborConnector.MediaConnection,
                            neighborConnector.MediaConnection.Source);
                    }
                }
            }
            // Removal waits until the loop is done, so that no neighbour is removed while other
            // neighbours are still being looked up.
            foreach (var connector in connectorListToRemove)
            {
                graph.Remove(connector as Identifiable);
            }
            // The port's own device is recorded, its connector is removed, and the port is pointed
            // back at its source, which marks it as unplugged. The media themselves stay in the
            // graph.
            devices.Add(graph.GetParent<Device>(port.Source));
            graph.Remove(port.Target);
            graph.ReplugWithNewTarget(port, port.Source);
        }

        public static Network ConnectInterfacesWithNewOrExistingNetwork(ISolutionGraph solutionGraph, IProductService productService, NetworkInterface interfaceA, NetworkInterface interfaceB)
        {
            Network network = null;
            // The interfaces' connection states are read once up front, before either interface is
            // connected.
            var interfaceAConnected = IsConnected(solutionGraph, interfaceA);
            var interfaceBConnected = IsConnected(solutionGraph, interfaceB);
            if (interfaceAConnected)
            {
                network = GetNetwork(solutionGraph, interfaceA);
            }
            // If both interfaces are connected, A's network is returned and neither connection
            // changes. If only B is connected, A joins B's network.
            if (interfaceBConnected)
            {
                if (network == null)
                {
                    network = GetNetwork(solutionGraph, interfaceB);
                }
            }
            else
            {
                 //if no network and B not connected create network
                if (network == null)
                {
                    network = CreateNetworkInLocalGraph(solutionGraph, "Profinet", CultureInfo.CurrentCulture, productService);
                    Connect(solutionGraph, interfaceB, network);
                }
            }
            // A is connected only if it had no network at the start.
            if (!interfaceAConnected)
            {
                Connect(solutionGraph, interfaceA, network);
            }
            return network;
        }

        #endregion
    }
}
