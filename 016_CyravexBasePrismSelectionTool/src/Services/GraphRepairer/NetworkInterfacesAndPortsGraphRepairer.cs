/*
 * Brings the network interfaces and ports stored on a solution graph's articles back in line with
 * product data. Repair walks every device other than "OtherDevice". For each article whose Mlfb
 * the product service knows, it compares the relevant interfaces and ports with the expected set.
 * A differing article is corrected by removing its non-auto-rule interfaces and ports and
 * re-adding the expected ones. Occupied ports plus connected interfaces are counted before and
 * after each correction, and a change in that count marks the device for user notification.
 * NeedsRepairing runs the same comparison without changing the graph.
 */
using Cyravex.Graph;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    public class NetworkInterfacesAndPortsGraphRepairer
    {
        /// <summary>
        /// Interfaces and ports are matched by their property values rather than by reference,
        /// since the expected ones come from product or IPC data, not from the graph.
        /// </summary>
        private readonly NetworkInterfacePropertyEqualityComparer _networkInterfaceComparer = new NetworkInterfacePropertyEqualityComparer();
        private readonly PortPropertyEqualityComparer _portComparer = new PortPropertyEqualityComparer();
        /// <summary>
        /// Every network type except those in NetworkTypes.Dc24VoltTypes; interfaces of other types
        /// are ignored when comparing, removing and counting.
        /// </summary>
        private static IEnumerable<string> RelevantNetworkTypes { get; } = NetworkTypes.GetAll().Except(NetworkTypes.Dc24VoltTypes);

        public NetworkInterfacesAndPortsGraphRepairerResult Repair(ISolutionGraph solutionGraph, IProductService productService, IIpcService ipsService)
        {
            // Devices of type "OtherDevice" are never repaired here, and NeedsRepairing skips
            // them as well.
            var relevantDevices = solutionGraph.GetDevices().Where(d => d.DeviceTypeId != "OtherDevice");

            // Built once as a set so that each article's Mlfb check below is a hash lookup;
            // articles whose Mlfb is not in it are left untouched.
            var allMlfbInDatabase = productService.GetAllMlfb().ToHashSet();

            var changedDevices = new List<Device>();
            var devicesTheUserShouldBeNotifiedAbout = new List<Device>();

            foreach (var device in relevantDevices)
            {
                var deviceHadChanges = false;
                var deviceHadChangesWithPotentialTopologyChange = false;

                foreach (var article in device.GetArticlesAll<Article>(solutionGraph))
                {
                    if (!allMlfbInDatabase.Contains(article.Mlfb))
                    {
                        continue;
                    }

                    var articleDiffers = ArticleDiffersFromDatabase(article, solutionGraph, productService, ipsService, device.DeviceTypeId);

                    if (!articleDiffers)
                    {
                        continue;
                    }

                    // The count must be taken before CorrectArticle removes the interfaces, or
                    // there would be nothing to compare the result against.
                    var connectionCountOfArticleBeforeCorrection = ConnectionCountOfArticle(article, solutionGraph);

                    CorrectArticle(article, solutionGraph, productService, ipsService, device.DeviceTypeId);
                    deviceHadChanges = true;

                    var connectionCountOfArticleAfterCorrection = ConnectionCountOfArticle(article, solutionGraph);

                    // A differing count means the correction dropped or added connections, e.g. 4
                    // before and 2 after, so the device is also reported for notification.
                    if (connectionCountOfArticleBeforeCorrection != connectionCountOfArticleAfterCorrection)
                    {
                        deviceHadChangesWithPotentialTopologyChange = true;
                    }
                }

                // A device is listed once even when several of its articles were corrected,
                // because the lists are filled after the article loop.
                if (deviceHadChanges)
                {
                    changedDevices.Add(device);
                }

                if (deviceHadChanges && deviceHadChangesWithPotentialTopologyChange)
                {
                    devicesTheUserShouldBeNotifiedAbout.Add(device);
                }
            }

            return new NetworkInterfacesAndPortsGraphRepairerResult(changedDevices, devicesTheUserShouldBeNotifiedAbout);
        }

        /// <summary>
        /// Returns the occupied ports on the article's relevant interfaces plus the interfaces that
        /// are themselves connected; e.g. interface A (connected, 2 of 3 ports occupied) and
        /// interface B (unconnected, 1 port occupied) give 3 + 1 = 4.
        /// </summary>
        private int ConnectionCountOfArticle(Article article, ISolutionGraph solutionGraph)
        {
            // ToList because the interfaces are enumerated twice below.
            var networkInterfaces = NetworkHelper.GetNetworkInterfaces(solutionGraph, article, RelevantNetworkTypes).ToList();

            var allPorts = networkInterfaces.SelectMany(n => NetworkHelper.GetPorts(solutionGraph, n));
            var connectedNetworkInterfaces = networkInterfaces.Count(n => NetworkHelper.IsConnected(solutionGraph, n));

            return allPorts.Count(p => NetworkHelper.IsPortOccupied(solutionGraph, p)) + connectedNetworkInterfaces;
        }

        /// <summary>
        /// Read-only counterpart of Repair that stops at the first differing article and, like
        /// Repair, skips "OtherDevice" devices.
        /// </summary>
        public bool NeedsRepairing(ISolutionGraph solutionGraph, IProductService productService, IIpcService ipcService)
        {
            var allMlfbs = productService.GetAllMlfb();
            foreach (var device in solutionGraph.GetDevices().Where(d => d.DeviceTypeId != "OtherDevice"))
            {
                if (device.GetArticlesAll<Article>(solutionGraph)
                    .Where(a => allMlfbs.Contains(a.Mlfb))
                    .Any(a => ArticleDiffersFromDatabase(a, solutionGraph, productService, ipcService, device.DeviceTypeId)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks from coarse to fine and returns true at the first mismatch: first the number of
        /// relevant non-auto-rule interfaces, then whether each has a property-equal expected
        /// interface, then each interface's ports.
        /// </summary>
        private bool ArticleDiffersFromDatabase(Article article, ISolutionGraph solutionGraph, IProductService productService, IIpcService ipcService, string deviceTypeId)
        {
            var expectedInterfaces = ExpectedNetworkInterfaces(article, productService, solutionGraph, ipcService, deviceTypeId);

            // Interfaces flagged CreatedByAutoRule are excluded here, matching
            // RemoveAllNetworkInterfaces, which keeps them.
            var devicePorts = article.GetNetworkInterfacesDirect(solutionGraph).Where(p => IsRelevant(p) && !IsCreatedByAutoRule(p)).ToList();

            if (devicePorts.Count != expectedInterfaces.Count)
            {
                return true;
            }

            if (!devicePorts.All(nI => expectedInterfaces.Keys.Contains(nI, _networkInterfaceComparer)))
            {
                return true;
            }

            // Reached only when every interface has a property-equal expected key, so the First
            // lookup in DoPortsDifferFromDatabase always finds a match.
            foreach (var devicePort in devicePorts)
            {
                if (DoPortsDifferFromDatabase(solutionGraph, expectedInterfaces, devicePort))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Module articles of a device type the product service reports as configurable IPC get
        /// their expected interfaces from the IPC service, built for this article in this graph;
        /// all other articles are looked up by Mlfb alone.
        /// </summary>
        private static Dictionary<NetworkInterface, IEnumerable<Port>> ExpectedNetworkInterfaces(Article article, IProductService productService, ISolutionGraph solutionGraph, IIpcService ipcService, string deviceTypeId)
        {
            if (productService.IsConfigurableIpcDeviceType(deviceTypeId) && article is Module)
            {
                return NetworkPropertiesAsDictionary(ipcService.GetNetworkInterfacesProperties(deviceTypeId, article.Mlfb, solutionGraph, article));
            }

            return productService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb);
        }

        /// <summary>
        /// Converts IPC interface properties into newly created interface and port objects, with
        /// each interface as the key for its ports.
        /// </summary>
        private static Dictionary<NetworkInterface, IEnumerable<Port>> NetworkPropertiesAsDictionary(IEnumerable<NetworkInterfaceProperties> networkProperties)
        {
            var result = new Dictionary<NetworkInterface, IEnumerable<Port>>();

            foreach (var networkProperty in networkProperties)
            {
                // A missing VirtualInterface value counts as not virtual.
                var networkInterface = SolutionFactory.CreateNetworkInterface(networkProperty.NameInGrafic, networkProperty.NetworkType, networkProperty.Sort, networkProperty.VirtualInterface ?? false);
                // ToList creates the ports once; a deferred Select would create fresh port objects
                // on every enumeration.
                var ports = networkProperty.Ports.Select(portProperties => SolutionFactory.CreatePort(portProperties.NetworkPortName, networkInterface, portProperties.PlugTypeGroup, portProperties.NetworkPortSort)).ToList();
                result.Add(networkInterface, ports);
            }

            return result;
        }

        private bool IsRelevant(NetworkInterface networkInterface)
        {
            return RelevantNetworkTypes.Contains(networkInterface.NetworkType);
        }

        private bool IsCreatedByAutoRule(GraphElement graphElement)
        {
            var property = graphElement.GetProperty("CreatedByAutoRule");
            if (property == null)
                return false;

            return property.IsTruthy();
        }

        /// <summary>
        /// Returns true when the interface's non-auto-rule ports differ in count from the expected
        /// ports, or when any of them has no property-equal expected port.
        /// </summary>
        private bool DoPortsDifferFromDatabase(ISolutionGraph solutionGraph, Dictionary<NetworkInterface, IEnumerable<Port>> expectedInterfaces, NetworkInterface networkInterface)
        {
            // The comparison here is only legal because all properties are part of the data graph unlike the position in article
            var expectedPorts = expectedInterfaces.First(t => _networkInterfaceComparer.Equals(networkInterface, t.Key)).Value.ToList();

            var presentPorts = NetworkHelper.GetPorts(solutionGraph, networkInterface).Where(p => !IsCreatedByAutoRule(p)).ToList();

            if (expectedPorts.Count != presentPorts.Count)
            {
                return true;
            }

            if (!presentPorts.All(p => expectedPorts.Contains(p, _portComparer)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removal runs first so that only the old interfaces and ports are removed, and the
        /// expected set is then added in full.
        /// </summary>
        private void CorrectArticle(Article article, ISolutionGraph solutionGraph, IProductService productService, IIpcService ipcService, string deviceTypeId)
        {
            RemoveAllNetworkInterfaces(article, solutionGraph);
            AddAllNetworkInterfaces(article, solutionGraph, productService, ipcService, deviceTypeId);
        }

        /// <summary>
        /// Relevant interfaces without the CreatedByAutoRule flag are removed whole; auto-rule
        /// interfaces stay, but their ports without the flag are disconnected and removed.
        /// </summary>
        private void RemoveAllNetworkInterfaces(Article article, ISolutionGraph solutionGraph)
        {
            var networkInterfaces = article.GetNetworkInterfacesDirect(solutionGraph).Where(IsRelevant).ToList();
            var networkInterfacesCreatedByAutoRule = networkInterfaces.Where(IsCreatedByAutoRule).ToList();

            // ToList takes a snapshot, so removing interfaces from the graph does not alter the
            // sequence being iterated.
            foreach (var networkInterface in networkInterfaces.Except(networkInterfacesCreatedByAutoRule).ToList())
            {
                NetworkHelper.RemoveNetworkInterface(solutionGraph, networkInterface);
            }

            foreach (var nonAutoRuleNetworkInterface in networkInterfacesCreatedByAutoRule)
            {
                foreach (var port in NetworkHelper.GetPorts(solutionGraph, nonAutoRuleNetworkInterface).Where(p => !IsCreatedByAutoRule(p)).ToList())
                {
                    NetworkHelper.DisconnectAndRemovePort(solutionGraph, port, nonAutoRuleNetworkInterface);
                }
            }
        }

        /// <summary>
        /// Interfaces are created in PositionInArticle order, and each is added to the article
        /// before its ports are attached.
        /// </summary>
        private void AddAllNetworkInterfaces(Article article, ISolutionGraph solutionGraph, IProductService productService, IIpcService ipcService, string deviceTypeId)
        {
            foreach (var expectedInterfacePortPair in ExpectedNetworkInterfaces(article, productService, solutionGraph, ipcService, deviceTypeId).OrderBy(t => t.Key.PositionInArticle))
            {
                var expectedInterface = expectedInterfacePortPair.Key;
                // A new interface is built from the expected one's values rather than inserting
                // the expected object itself.
                var actualNetworkInterface = SolutionFactory.CreateNetworkInterface(expectedInterface.Name, expectedInterface.NetworkType, expectedInterface.PositionInArticle, expectedInterface.IsVirtual);
                article.Add(actualNetworkInterface, solutionGraph);
                AddAllPorts(actualNetworkInterface, expectedInterfacePortPair.Value, solutionGraph);
            }
        }

        /// <summary>
        /// Creates a copy of each expected port, including its Connector, and adds them all to the
        /// interface in one call.
        /// </summary>
        private void AddAllPorts(NetworkInterface networkInterface, IEnumerable<Port> expectedPorts, ISolutionGraph solutionGraph)
        {
            var realPorts = new List<Port>();

            foreach (var port in expectedPorts)
            {
                var actualPort = SolutionFactory.CreatePort(port.Name, networkInterface, port.PlugTypeGroup, port.Sort, port.Connector);
                realPorts.Add(actualPort);
            }

            NetworkHelper.AddPorts(solutionGraph, networkInterface, realPorts);
        }
    }
}
