/*
 * Answers and changes PROFINET IO-controller and IO-device relations between devices in a solution
 * graph, where each relation is an "IoDevice" connection stored between two network interfaces.
 * Most queries start from GetFirstProfinetNetworkInterface, which picks one Profinet interface per
 * device by slot position and interface position, and then look at the incoming or outgoing
 * IoDevice connections on it. Connections created here run from the IO-device's interface (source)
 * to the controller's interface (target). So an outgoing connection means the device is an
 * IO-device, and an incoming one means the device serves IO-devices. Capability checks go to an
 * IProfinetService fetched from the service locator, and every method is static with no state of
 * its own.
 */
namespace Cyravex.Business.SelectionTool.Model.Helper {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model.Exceptions;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Graph;
    using Cyravex.ServiceLocation;

    /// <summary>Helper for connections of IO-Controller and IO-Device.</summary>
    public class IoControllerHelper {
        /// <summary>
        /// Two interfaces count as connected when NetworkHelper resolves both to a network and the
        /// two networks compare equal. A null interface, or an interface with no network, gives
        /// false.
        /// </summary>
        public static bool AreConnected(
            ISolutionGraph graph,
            NetworkInterface networkInterface1,
            NetworkInterface networkInterface2) {
            if (null == networkInterface1 || null == networkInterface2) {
                return false;
            }

            var connected = false;

            var network1 = NetworkHelper.GetNetwork(graph, networkInterface1);
            var network2 = NetworkHelper.GetNetwork(graph, networkInterface2);
            if (null != network1 && null != network2) {
                if (network1 == network2) {
                    connected = true;
                }
            }

            return connected;
        }

        /// <summary>
        /// Returns <c>true</c> if this device has an 'NetworkType Profinet'-NetworkInterface at
        /// any Position, and is connectable.
        /// </summary>
        /// <param name="device">Device.</param>
        /// <returns></returns>
        /// <seealso cref="IProfinetService.CanBeIoController(ISolutionGraph,Device, NetworkInterface)"/>
        public static bool CanBeIoController(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            // The capability check covers only the interface chosen by
            // GetFirstProfinetNetworkInterface. Without one the result is false and
            // IProfinetService is never asked.
            var nic = IoControllerHelper.GetFirstProfinetNetworkInterface(graph, productService, device);
            if (null == nic) {
                return false;
            }

            return ServiceLocator.Current.GetInstance<IProfinetService>().CanBeIoController(graph, device, nic);
        }

        /// <summary>
        /// Returns <c>true</c> if this device has an 'NetworkType Profinet'-NetworkInterface at
        /// any Position, and is connectable and the working mode could be set.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="device">Device.</param>
        /// <param name="neworkInterface">New IO-Controller.</param>
        /// <returns></returns>
        /// <seealso cref="IProfinetService.CanBeIoDevice(Device, NetworkInterface)"/>
        public static bool CanBeIoDevice(
            ISolutionGraph graph,
            IProductService productService,
            Device device,
            NetworkInterface neworkInterface) {
            // Delegates to the IProfinetService from the service locator, checked for the
            // interface the caller passes in rather than one chosen here.
            return ServiceLocator.Current.GetInstance<IProfinetService>().CanBeIoDevice(device, neworkInterface);
        }

        /// <summary>
        /// Get for this IO-Device the connection to the IO-Controller.
        /// </summary>
        /// <param name="graph">Solution.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="device">Device.</param>
        /// <returns>
        /// Null, if device has no network interface 'Profinet' or is not connected with any IO-Controller.
        /// </returns>
        public static Connection GetConnectionForIoDevice(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            var nic = IoControllerHelper.GetFirstProfinetNetworkInterface(graph, productService, device);
            if (null == nic) {
                return null;
            }

            // Only outgoing IoDevice connections that end on a network interface count, with this
            // device's interface as source. If several exist, the first one ConnectionHelper
            // returns wins.
            var connection = ConnectionHelper.GetDirectOutgoingConnections(graph, nic, connection1 => {
                return "IoDevice" == connection1.ConnectionType && connection1.Target is NetworkInterface;
            });
            return connection.FirstOrDefault();
        }

        public static IEnumerable<Connection> GetConnections(ISolutionGraph graph, IProductService productService,
            Device device) {
            var result = new List<Connection>();
            // With no Profinet interface an empty list comes back, never null.
            var nic = GetFirstProfinetNetworkInterface(graph, productService, device);
            if (null == nic) {
                return result;
            }

            // Outgoing connections are those where this device is the IO-device, and incoming ones
            // are where it acts as controller. Both go into one list, outgoing first.
            var outgoingConnections = ConnectionHelper.GetDirectOutgoingConnections(graph, nic, connection => {
                return "IoDevice" == connection.ConnectionType && connection.Target is NetworkInterface;
            });
            var incomingConnections = ConnectionHelper.GetDirectIncomingConnections(graph, nic, connection => {
                return "IoDevice" == connection.ConnectionType && connection.Source is NetworkInterface;
            });

            result.AddRange(outgoingConnections);
            result.AddRange(incomingConnections);

            return result;
        }

        /// <summary>
        /// Iterator method, so nothing runs, including the interface lookup, until the result is
        /// enumerated. A connection is yielded only when both its ends are interfaces of the given
        /// network. The HashSet keeps each membership test constant-time while scanning every
        /// IoDevice connection in the graph.
        /// </summary>
        public static IEnumerable<Connection> GetConnections(ISolutionGraph graph, Network network) {
            var iOConnections = ConnectionHelper.GetConnections(graph, ConnectionTypes.IoDevice);
            var networkInterfaces = NetworkHelper.GetNetworkInterfaces(graph, network);
            var networkInterfacesHashSet = new HashSet<NetworkInterface>(networkInterfaces);

            foreach (var ioConnection in iOConnections) {
                if (networkInterfacesHashSet.Contains(ioConnection.Source) &&
                    networkInterfacesHashSet.Contains(ioConnection.Target)) {
                    yield return ioConnection;
                }
            }
        }

        /// <summary>
        /// Get for this IO-Device the according IO-Controller.
        /// </summary>
        /// <param name="graph">Solution.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="device">Device.</param>
        /// <returns></returns>
        public static Device GetCurrentIoController(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            // The controller is found through the target interface of this device's outgoing
            // IoDevice connection, then the device that owns that interface. The result is null
            // when any step finds nothing.
            var connection = IoControllerHelper.GetConnectionForIoDevice(graph, productService, device);
            if (null == connection) {
                return null;
            }

            var nic = connection.Target as NetworkInterface;
            if (null == nic) {
                return null;
            }

            return NetworkHelper.GetDeviceForNetworkInterface(graph, nic);
        }

        /// <summary>
        /// Resolves the source end, which for connections made by SetIoController is the IO-device
        /// side. Throws IoControllerException when that source is not a network interface.
        /// </summary>
        public static Device GetDeviceForConnection(ISolutionGraph graph, Connection connection) {
            var nic = GetNetzwerkInterfaceForConnection(graph, connection);
            return NetworkHelper.GetDeviceForNetworkInterface(graph, nic);
        }

        /// <summary>
        /// All articles network interfaces.
        /// </summary>
        /// <param name="graph">Solution.</param>
        /// <param name="device">Device.</param>
        /// <returns></returns>
        public static NetworkInterface GetFirstProfinetNetworkInterface(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            // A null device gives null, and SetIoController relies on this when it is handed a
            // null new controller.
            if (null == device) {
                return null;
            }

            // Only articles of the device that are compatible with the Profinet network type are
            // considered.
            var networkCompatibles = SolutionProductHelper.GetNetworkCompatibleArticles(
                    graph,
                    device,
                    productService,
                    new List<string> { NetworkTypes.Profinet },
                    false)
                .ToList();

            // Each article is paired with its lowest rack slot position, or -1 when it sits in no
            // slot, so slotless articles sort first. For example, articles in slots 4 and 1 plus
            // one without a slot are visited in the order -1, 1, 4. OrderBy is stable, so ties
            // keep list order.
            var articleTuples = new List<Tuple<Article, int>>();
            foreach (var article in networkCompatibles) {
                var slotIndex = GetSlotIndexForArticle(graph, article);

                articleTuples.Add(new Tuple<Article, int>(article, slotIndex ?? -1));
            }

            var sortedArticleTuples = articleTuples.OrderBy(tuple => tuple.Item2);
            foreach (var tuple in sortedArticleTuples) {
                // First preference goes to Profinet interfaces attached directly to the article,
                // and the lowest PositionInArticle wins.
                var nics = tuple.Item1
                    .GetNetworkInterfacesDirect(graph)
                    .ToList();
                nics = nics.Where(ni => ni.NetworkType == NetworkTypes.Profinet)
                    .ToList();

                if (nics.Any()) {
                    return nics.OrderBy(ni => ni.PositionInArticle).First();
                }

                // As a fallback, take Profinet interfaces reachable through the article. Each is
                // kept only when its owning article is itself one of the compatible articles, and
                // is tagged with that owner's slot index (-1 when it has none).
                nics = tuple.Item1
                    .GetNetworkInterfaces(graph)
                    .ToList();
                nics = nics.Where(ni => ni.NetworkType == NetworkTypes.Profinet)
                    .ToList();

                var networkInterfaceTuples = new List<Tuple<NetworkInterface, Article, int>>();
                foreach (var networkInterface in nics) {
                    var parentArticle = NetworkHelper.GetArticleForNetworkInterface(graph, networkInterface);
                    if (networkCompatibles.Contains(parentArticle)) {
                        var parentArticleSlotIndex = GetSlotIndexForArticle(graph, parentArticle);
                        networkInterfaceTuples.Add(new Tuple<NetworkInterface, Article, int>(networkInterface, parentArticle, parentArticleSlotIndex ?? -1));
                    }
                }

                if (networkInterfaceTuples.Any()) {
                    // Groups are visited in ascending slot index, and every group from GroupBy is
                    // non-empty. So the first group always returns its interface with the lowest
                    // PositionInArticle, and later groups are never reached.
                    var sortedNetworkInterfaceTuple = networkInterfaceTuples.GroupBy(subTuple => subTuple.Item3)
                        .OrderBy(tupleGroup => tupleGroup.Key);
                    foreach (var sortedNicByHighestSlot in sortedNetworkInterfaceTuple) {
                        var networkInterfaces = sortedNicByHighestSlot
                            .Select(subNetworkInterfaceTuple => subNetworkInterfaceTuple.Item1)
                            .ToList();

                        if (networkInterfaces.Any()) {
                            return networkInterfaces.OrderBy(ni => ni.PositionInArticle).First();
                        }
                    }
                }
            }

            // Reached only when no compatible article yields a Profinet interface by either route.
            return null;
        }

        /// <summary>
        /// Using the network interfaces the device's outgoing connections will be collected
        /// Using those connections the IoController connections will be collected
        /// Using those connections the respective IoController will be collected.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="device">IoDevice.</param>
        /// <returns>Collected IoController.</returns>
        public static Device GetIoControllerFromConnection(
            ISolutionGraph graph,
            Device device) {
            // Unlike GetCurrentIoController, this walks every network interface of the device, not
            // only the first Profinet one, and needs no product service. It takes all outgoing
            // connections unfiltered, keeps those of type IoDevice, and returns the Device parent
            // of the first one's target, or null when there is none.
            return
                device.GetNetworkInterfaces(graph)
                    .SelectMany(ni => ConnectionHelper.GetDirectOutgoingConnections(graph, ni, null))
                    .Where(c => ConnectionTypes.IoDevice == c.ConnectionType)
                    .Select(c => graph.GetParent<Device>(c.Target))
                    .FirstOrDefault();
        }

        /// <summary>
        /// The IO-Devices of this IO-Controller: the devices whose IoDevice connections come in on one of its
        /// network interfaces (the counterpart of GetIoControllerFromConnection). Each device is listed once.
        /// </summary>
        public static IEnumerable<Device> GetConnectedIoDevices(ISolutionGraph graph, Device ioController) {
            // Evaluated lazily, so the graph is read only when the result is enumerated. Each
            // device is the Device parent of a connection's source end.
            return
                ioController.GetNetworkInterfaces(graph)
                    .SelectMany(ni => ConnectionHelper.GetDirectIncomingConnections(graph, ni))
                    .Where(c => ConnectionTypes.IoDevice == c.ConnectionType)
                    .Select(c => graph.GetParent<Device>(c.Source))
                    .Distinct();
        }

        public static NetworkInterface GetNetzwerkInterfaceForConnection(ISolutionGraph graph, Connection connection) {
            // Takes the source end, which is the IO-device side for connections created here. A
            // source that is null or another node type raises IoControllerException instead of
            // returning null.
            var nic = connection.Source as NetworkInterface;
            if (null == nic) {
                throw new IoControllerException("connection.Source is null or not NetworkInterface");
            }

            return nic;
        }

        /// <summary>
        /// All devices which can be IO-Controller.
        /// But not the given one.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="device">Device to exclude or null for all.</param>
        /// <returns>Sequence of IoControllers.</returns>
        public static IEnumerable<Device> GetPossibleIoControllers(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            // Evaluated lazily. On enumeration, every device in the graph runs the full
            // CanBeIoController check, including interface selection and the service call, before
            // the given device is filtered out by inequality.
            return graph
                .GetIdentifiables<Device>()
                .Where(d => CanBeIoController(graph, productService, d))
                .Distinct()
                .Where(controller => controller != device);
        }

        /// <summary>
        /// Returns the smallest SlotPositionInRack among the slots found above the article, so
        /// slots at positions 5 and 2 give 2. Returns null when no slot is found, which callers map
        /// to -1.
        /// </summary>
        private static int? GetSlotIndexForArticle(ISolutionGraph graph, Article article) {
            var slots = GetSlots(graph, article).ToList();
            if (slots.Any()) {
                return slots.Min(slot => slot.SlotPositionInRack);
            }

            return null;
        }

        /// <summary>
        /// Walks incoming edges upward. Each edge that is a Slot is yielded, and when an edge comes
        /// from another article the search recurses into that article, so slots of enclosing
        /// articles are included too. Edges whose source is the article itself are skipped, which
        /// keeps a self-edge from recursing forever.
        /// </summary>
        private static IEnumerable<Slot> GetSlots(IGraph graph, Article article) {
            var incomingEdges = graph.GetIncomingEdges(article);
            foreach (var incomingEdge in incomingEdges) {
                var nextNode = incomingEdge.Source;
                if (nextNode as Article != article) {
                    if (incomingEdge is Slot) {
                        yield return incomingEdge as Slot;
                    }

                    if (nextNode is Article) {
                        foreach (var slot in GetSlots(graph, nextNode as Article)) {
                            yield return slot;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns <c>true</c> if the given article is part of Interfacemodule article group but not Cpu.
        /// </summary>
        /// <param name="productService">Product service.</param>
        /// <param name="article">Article.</param>
        public static bool IsArticleAlwaysIoDevice(
            ISolutionGraph graph,
            IProductService productService,
            Article article,
            string deviceTypeId) {
            // A null article, or a device type outside DeviceTypes.IoSystems.All, is never an
            // always-IO-device article.
            if (null == article || !DeviceTypes.IoSystems.All.Contains(deviceTypeId)) {
                return false;
            }

            // Both group checks use the article's Mlfb. An article in both the interface module
            // group and the CPU group does not count.
            var isAlwaysIoDevice = productService.IsMemberOfArticleGroup(article.Mlfb, ArticleProperties.Values.ArticleGroup.Interfacemodule);
            var isCpu = productService.IsMemberOfArticleGroup(article.Mlfb, ArticleProperties.Values.ArticleGroup.CPU);

            return isAlwaysIoDevice && !isCpu;
        }

        /// <summary>
        /// Returns <c>true</c> if this device (as network interface) has connected IO-Devices. Else returns <c>false</c>.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="device">Device.</param>
        public static bool IsIoController(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            // A device without a Profinet interface is never a controller.
            var firstPnIf = GetFirstProfinetNetworkInterface(graph, productService, device);
            if (null == firstPnIf) {
                return false;
            }

            // if network is from type Profinet this device is IO-Controller if at least one IO-Device is attached
            var incomingConnections =
                ConnectionHelper.GetDirectIncomingConnections(graph, firstPnIf, c => ConnectionTypes.IoDevice == c.ConnectionType).ToList();
            // True only when at least one IoDevice connection comes in on the chosen interface and
            // every one of them targets that interface's Id. Any is tested first because All alone
            // would be true for an empty set.
            return incomingConnections.Any() &&
                incomingConnections.All(conn => conn.Target.Id == firstPnIf.Id);
        }

        /// <summary>
        /// Returns <c>true</c> if this device (as network interface) has a connection to a IO-Controller.
        /// Else returns <c>false</c>.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="device">Device.</param>
        public static bool IsIoDevice(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            if (null == device) {
                return false;
            }

            var firstPnIf = GetFirstProfinetNetworkInterface(graph, productService, device);
            if (null == firstPnIf) {
                return false;
            }

            // Traced rules: canBeIoDevice false gives false. canBeIoDevice and isAlwaysIoDevice
            // both true give true, whatever the stored flag says. canBeIoDevice true with
            // isAlwaysIoDevice false returns the stored IsIoDevice flag, or false when the flag is
            // unset.
            var value = firstPnIf.GetKeyValueAsBoolean(GraphProperties.NetworkInterface.IsIoDevice);
            var canBeIoDevice = CanBeIoDevice(graph, productService, device, firstPnIf);

            var isAlwaysIoDevice = IsAlwaysIoDevice(graph, productService, device);
            var isIoDevice = canBeIoDevice && isAlwaysIoDevice;

            if (!value.HasValue) {
                return isIoDevice;
            }

            // Here canBeIoDevice && !isIoDevice reduces to canBeIoDevice && !isAlwaysIoDevice, the
            // only case where the stored flag decides.
            if (canBeIoDevice && !isIoDevice) {
                return value.Value;
            }

            return isIoDevice;
        }

        private static bool IsAlwaysIoDevice(
            ISolutionGraph graph,
            IProductService productService,
            Device device) {
            // True when any ordered article of the device is an always-IO-device article for the
            // device's type. Failing that, only the one power-supply device type compared below
            // counts.
            var containsIoSystemArticle = device.GetArticlesAllWithOrderOnly<Article>(graph, false).Any(article => IoControllerHelper.IsArticleAlwaysIoDevice(graph, productService, article, device.DeviceTypeId));
            if (containsIoSystemArticle) {
                return true;
            }
            else {
                return DeviceTypes.PowerSupplies.SitopPsu8600 == device.DeviceTypeId;
            }
        }

        public static bool IsProfinetIoSystem(
            ISolutionGraph graph,
            LogicalConnection logicalConnection) {
            // Only a Profinet interface on an Ethernet network qualifies. That interface must then
            // be either end of some IoDevice connection in the graph, in whichever role it plays.
            if (logicalConnection.Network.NetworkType != NetworkTypes.Ethernet) {
                return false;
            }

            if (logicalConnection.NetworkInterface.NetworkType != NetworkTypes.Profinet) {
                return false;
            }

            return ConnectionHelper.GetConnections(graph, ConnectionTypes.IoDevice)
                .Any(connection => ((NetworkInterface)connection.Source == logicalConnection.NetworkInterface)
                    || ((NetworkInterface)connection.Target == logicalConnection.NetworkInterface));
        }

        /// <summary>
        /// Connection an IO-Device to this NetworkInterface (NetworkType 'Profinet').
        /// Or to remove IO-Device connection.
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="ioDevice">IO-Device.</param>
        /// <param name="newController">
        /// New IO-Controller (might be null to remove IO-Device connection).
        /// </param>
        public static void SetIoController(
            ISolutionGraph graph,
            IProductService productService,
            Device ioDevice,
            Device newController) {
            // Asking for the current controller again, including null to null, is a no-op before
            // any interface is required.
            var currentController = IoControllerHelper.GetCurrentIoController(graph, productService, ioDevice);
            if (currentController == newController) {
                return;
            }

            var ioDeviceNetInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(graph, productService, ioDevice);
            if (null == ioDeviceNetInterface) {
                throw new IoControllerException("Device has not NetworkInterface");
            }

            // there must be at most one connection
            var outgoingConnections = ConnectionHelper.GetDirectOutgoingConnections(graph, ioDeviceNetInterface, connect => {
                return ConnectionTypes.IoDevice == connect.ConnectionType;
            }).ToList();

            if (outgoingConnections.Count > 1) {
                throw new IoControllerException("Too much connections");
            }

            var connection = outgoingConnections.FirstOrDefault();
            // Null when newController is null, since GetFirstProfinetNetworkInterface returns null
            // for a null device.
            var newControllerNetInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(graph, productService, newController);

            // Add connection to new controller
            if (currentController == null && newController != null) {
                if (connection != null) {
                    throw new IoControllerException("Connection must be null");
                }

                if (newControllerNetInterface == null) {
                    throw new IoControllerException("newController has not NetworkInterface");
                }

                // create new connection
                connection = SolutionFactory.CreateConnection();
                connection.ConnectionType = ConnectionTypes.IoDevice;
                ConnectionHelper.Add(graph, connection, ioDeviceNetInterface, newControllerNetInterface);
                return;
            }

            // From here a current controller always exists, because the null-to-null and add cases
            // have already returned, so the existing connection must be present.
            if (connection == null) {
                throw new IoControllerException("Connection must be not null");
            }

            // Remove case: clearing the controller deletes the connection from the graph.
            if (currentController != null && newController == null) {
                ConnectionHelper.Remove(graph, connection);
                return;
            }

            if (newControllerNetInterface == null) {
                throw new IoControllerException("newController has not NetworkInterface");
            }

            // Change case: the same Connection object is reused and only its target moves to the
            // new controller's interface.
            connection.Target = newControllerNetInterface;
        }

        /// <summary>
        /// Setting IO-Device (as first PnIo NetworkInterface).
        /// </summary>
        /// <param name="graph">Graph.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="ioDevice">IO-Device.</param>
        /// <param name="value"><c>true</c> is IO-Device. IO-Controller. Else <c>false</c>.</param>
        public static void SetIoDevice(
            ISolutionGraph graph,
            IProductService productService,
            Device ioDevice,
            bool value) {
            // Writes the IsIoDevice flag on the device's first Profinet interface. IsIoDevice
            // consults this flag only when the device can be, but is not always, an IO-device.
            // Nothing happens when there is no such interface.
            var firstPnIf = GetFirstProfinetNetworkInterface(graph, productService, ioDevice);
            if (null == firstPnIf) {
                return;
            }

            // Skips the write when the stored flag already equals the value, so an unchanged value
            // causes no property write.
            if (firstPnIf.GetKeyValueAsBool(GraphProperties.NetworkInterface.IsIoDevice) == value) {
                return;
            }

            firstPnIf[GraphProperties.NetworkInterface.IsIoDevice] = value;
        }
    }
}
