using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Net;
using Cyravex.PropertyGrid;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using Cyravex.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using static Cyravex.Business.SelectionTool.Helper.UnknownDeviceTypeNetworking;

namespace Cyravex.SelectionTool.Business.Rules
{
    public static class RuleHelper
    {
        public const string Acknowledged = "_Acknowledged";

        /// <summary>
        /// Moves the module from the slot after the violating slot into the lowest empty slot of
        /// the same rack. Candidates lie after the CPU slot (exclusive) and up to the violating
        /// slot (inclusive). For example, with the CPU at 1 and the violation at slot 4, where
        /// slots 3 and 4 are empty, the successor's module goes to slot 3. Nothing moves when there
        /// is no successor or no empty candidate, and the result is true in every case that does
        /// not throw.
        /// </summary>
        public static bool CloseGap(RuleConstraintViolation violation, IFactLocator factLocator, int cpuSlotPosition)
        {
            if (violation == null)
            {
                throw new Exception("violation is null");
            }

            var slot = violation.Object as Slot;
            if (null == slot)
            {
                throw new Exception("object in the violation is not from the type of slot.");
            }

            var graph = factLocator.ResolveGlobal<ISolutionGraph>();
            var rack = slot.Source as Rack;

            if (null == rack)
            {
                throw new Exception("The rack is null.");
            }

            var startSlotPosition = slot.SlotPositionInRack;
            // Only empty slots count. Ordering by position makes First() the lowest gap, so
            // modules close up towards the CPU.
            var freeSlots = graph.GetSlots(rack)
                .Where(slo => slo.SlotPositionInRack <= startSlotPosition &&
                              slo.SlotPositionInRack > cpuSlotPosition &&
                              null == graph.GetModule(slo)).OrderBy(slo => slo.SlotPositionInRack).ToList();

            var successor = slot.GetSuccessorSlot(graph);
            if (null != successor && freeSlots.Count > 0)
            {
                var module = graph.GetModule(successor);
                freeSlots.First().RePlug(module, graph);
            }

            return true;
        }

        /// <summary>
        /// Returns the first value of the sequence that is not in usedIps, or null when all are
        /// taken. The sequence order decides the preference.
        /// </summary>
        private static int? FindNextFreeAddress(IEnumerable<int> sequence, IEnumerable<int> usedIps)
        {
            return sequence.Where(address => !usedIps.Any(ip => ip.Equals(address)))
                           .Select(address => (int?)address)
                           .FirstOrDefault();
        }

        public static IEnumerable<Connection> GetChangedConnections(IChangeTrackingService changeTrackingService, string connectionType = null)
        {
            // The filter compares the connection type exactly and is skipped for a null or empty
            // type, which returns every changed connection.
            var connections = GetChangedObjects<Connection>(changeTrackingService);
            if (!string.IsNullOrEmpty(connectionType))
            {
                return connections.Where(conn => conn.ConnectionType == connectionType);
            }

            return connections;
        }

        /// <summary>
        /// Returns all objects from the requested type <typeparamref name="T"/> from the current
        /// transaction. The order of the object depends on the inherited change tracking service.
        /// <example>
        /// The last changed object of type "Rack", will be returned, as follows:
        /// <code>
        /// var parameters = math.GetParameter&lt;IParameterWBGA2Calculation&gt;();
        /// var rack = RuleHelper.GetChangedObjects&lt;Rack&gt;(parameters.ChangeTrackingService).First();
        /// </code>
        /// </example>
        /// </summary>
        /// <typeparam name="T">Searched object type</typeparam>
        /// <param name="changeTrackingService">
        /// Inherited change tracking service, which is
        /// available via rule's calculation parameters (CreateCalculationParameters)
        /// </param>
        /// <returns>Found objects</returns>
        public static IEnumerable<T> GetChangedObjects<T>(IChangeTrackingService changeTrackingService)
            where T : IIdentifiable<string>
        {
            ArgumentNullException.ThrowIfNull(changeTrackingService, nameof(changeTrackingService));
            // Each recorded entry is a list, and only its first element is taken as the changed
            // object. Elements that are not of type T are dropped by OfType.
            return changeTrackingService.Manager.Transaction.RecordingStrategy.RecordedObjects
                                        .Select(list => list.ToList())
                                        .Select(list => list[0])
                                        .OfType<T>();
        }

        public static string GetFreeName(ISolutionGraph solutionGraph, Identifiable parent, string baseNameId, ITextProvider<string> textProvider)
        {
            ArgumentNullException.ThrowIfNull(solutionGraph, nameof(solutionGraph));
            ArgumentNullException.ThrowIfNull(parent, nameof(parent));

            if (string.IsNullOrEmpty(baseNameId))
            {
                throw new ArgumentNullException(nameof(baseNameId));
            }

            ArgumentNullException.ThrowIfNull(textProvider, nameof(textProvider));

            // Free names are built from the localized text, not the id. Only the direct children
            // of parent are checked for clashes, so the same name can appear under a different
            // parent.
            var localizedName = textProvider.GetText(baseNameId);

            var usedNames = new HashSet<string>(solutionGraph.GetDirectChildren<Identifiable>(parent, false)
                                                              .Select(child => child.Name));

            // Produces names like "Rack 1", "Rack 2".
            var nameFormat = "{0} {1}";
            return IterateFreeName(usedNames, localizedName, nameFormat);
        }

        /// <summary>
        /// Returns a list of all possible racks for the requested device type from Engineering and OpenData (usableLength).
        /// </summary>
        /// <param name="productService">AMLProductionService to get the racks</param>
        ///<param name="deviceType">Description for the device type</param>
        ///<param name="activeBackplaneBus">Active Backplane Bus</param>
        ///<param name="returnUsableLength">Parameter to use the usable length instead of the default length (e.g: Usable width=34 in. and Width=35 in. --> take 34 in, if true)</param>
        /// <returns>Dictionary of rack Mlfbs with length in meter sorted by length</returns>
        /// <exception cref="RuleHelperException">If no rack for deviceType </exception>
        public static Dictionary<string, double> GetPossibleRacksForDeviceType(IProductService productService, string deviceType, bool activeBackplaneBus = false, bool returnUsableLength = true)
        {
            var racks = new Dictionary<string, double>();
            // A null result throws. An empty list instead yields an empty dictionary.
            var possibleRacks = Mlfbs.GetRacksForDeviceType(deviceType, productService);
            if (possibleRacks == null)
            {
                throw new RuleHelperException("GetPossibleRacksForDeviceType: no racks found for deviceType= " + deviceType + " in database.");
            }

            foreach (var rack in possibleRacks.Where(item => !string.IsNullOrEmpty(item)))
            {
                var articleGroupNames = productService.GetArticleGroupNames(rack).ToList();
                // For ET200_M, racks are picked by the bus flag in both directions. For other
                // device types, racks are filtered only when an active backplane bus is requested.
                // Then a rack must be in "ActiveBackplaneBus" and not in
                // "NotForActiveBackplaneBus".
                if (deviceType.Equals("ET200_M"))
                {
                    if (!activeBackplaneBus && articleGroupNames.Contains("ActiveBackplaneBus"))
                    {
                        continue;
                    }

                    if (activeBackplaneBus && articleGroupNames.Contains("NotForActiveBackplaneBus"))
                    {
                        continue;
                    }
                }
                else if (activeBackplaneBus && (!articleGroupNames.Contains("ActiveBackplaneBus") || articleGroupNames.Contains("NotForActiveBackplaneBus")))
                {
                    continue;
                }

                // Length -> property in meters
                ValueWithUnit length;
                if (returnUsableLength)
                {
                    length = productService.GetArticlePropertyValue(rack, "LengthUsable");
                    if (length.IsNull)
                    {
                        // Without a usable length, the width is used. A rack without either gets
                        // -1 m, so it never fits a positive module width in
                        // SetToShortestPossibleRack.
                        length = productService.GetArticlePropertyValue(rack, "Width").DefaultIfNull((-1).As(Unit.Meter));
                    }
                }
                else
                {
                    length = productService.GetArticlePropertyValue(rack, "Width").DefaultIfNull((-1).As(Unit.Meter));
                }

                var currentLength = length.AsUnit(Unit.Meter).AsDouble();
                // Add throws when the same rack appears twice in possibleRacks.
                racks.Add(rack, currentLength);
            }

            // The dictionary is built from entries in ascending length order.
            return racks.OrderBy(entry => entry.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// Returns a list of all possible racks for the requested device type from Engineering and OpenData (usableLength).
        /// </summary>
        /// <param name="productService">AMLProductionService to get the racks</param>
        ///<param name="deviceType">DeviceType</param>
        ///<param name="activeBackplaneBus">Active Backplane Bus</param>
        ///<param name="returnUsableLength">Parameter to use the usable length instead of the default length (e.g: Usable width=34 in. and Width=35 in. --> take 34 in, if true)</param>
        /// <returns>Dictionary of rack Mlfbs with length in meter sorted by length</returns>
        /// <exception cref="RuleHelperException">If no rack for deviceType </exception>
        public static Dictionary<string, double> GetPossibleRacksForDeviceType(IProductService productService, DeviceType deviceType, bool activeBackplaneBus = false, bool returnUsableLength = true)
        {
            return GetPossibleRacksForDeviceType(productService, deviceType.ProductType, activeBackplaneBus, returnUsableLength);
        }

        public static IEnumerable<Slot> GetReversedSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            var slots = rack.GetSlots(solutionGraph, false);

            // An empty rack gives null, not an empty sequence, so callers must check for null.
            return slots.Any() ? slots.Reverse() : null;
        }

        public static RunningModesTuple GetRunningModes(IProductService productService, ISolutionGraph solutionGraph, NetworkInterface networkInterface, string deviceTypeId)
        {
            // An unknown device type allows both modes without asking the product data.
            if (deviceTypeId == "UnknownDeviceType")
            {
                return new RunningModesTuple(RunningModeMaster, RunningModeSlave);
            }

            var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            var networkInterfaceProperties = productService.GetNetworkInterfaceProperties(article.Mlfb, networkInterface, deviceTypeId);

            var runningModeMaster = false;
            var runningModeSlave = false;

            // Without product properties for the interface, the modes come from the interface's
            // current RunningMode. A property without a value keeps false.
            if (networkInterfaceProperties == null)
            {
                var indexNetwork = networkInterface.RunningMode;

                runningModeMaster = RunningModes.IsMaster(indexNetwork);
                runningModeSlave = RunningModes.IsSlave(indexNetwork);
            }
            else
            {
                if (networkInterfaceProperties.RunningModeMaster.HasValue)
                {
                    runningModeMaster = networkInterfaceProperties.RunningModeMaster.Value;
                }

                if (networkInterfaceProperties.RunningModeSlave.HasValue)
                {
                    runningModeSlave = networkInterfaceProperties.RunningModeSlave.Value;
                }
            }

            return new RunningModesTuple(runningModeMaster, runningModeSlave);
        }

        /// <summary>
        /// Assume that object is plugged by user if it does not have a key "CreatedByAutoRule" or if it has the key but
        /// was not created by auto rule
        /// </summary>
        public static bool IsPluggedByUser(Cyravex.Business.Model.IBusinessObject article)
        {
            // Only a missing key or the exact string "False" counts as plugged by the user.
            // "True", or any other text, counts as auto-created.
            return !article.ContainsKey("CreatedByAutoRule") || article["CreatedByAutoRule"].ToString() == bool.FalseString;
        }

        /// <summary>
        /// Tries to find a free name based on the given information. It will use the given name and appends a number. The name
        /// will be used if not exist. A new var will be created for every existing name.
        /// </summary>
        /// <param name="existingNames">List of existing names.</param>
        /// <param name="localizedName">Name of the object.</param>
        /// <param name="nameFormat">Name formatter used to build the final name.</param>
        /// <returns></returns>
        private static string IterateFreeName(ICollection<string> existingNames, string localizedName, string nameFormat)
        {
            // Counting starts at 1 and takes the lowest unused index. With "X 1" and "X 3" used,
            // the result is "X 2".
            var result = string.Format(nameFormat, localizedName, 1);

            if (!existingNames.Contains(result))
            {
                return result;
            }

            var index = 2;
            while (existingNames.Contains(string.Format(nameFormat, localizedName, index)))
            {
                index++;
            }

            return string.Format(nameFormat, localizedName, index);
        }

        private static bool NetworkHasMaster(ISolutionGraph graph, NetworkInterface networkInterface, List<Tuple<Network, bool>> scannedNetworks)
        {
            var network = NetworkHelper.GetNetwork(graph, networkInterface);
            if (null == network)
            {
                return false;
            }

            // The scan result per network is cached in scannedNetworks, so each network is scanned
            // at most once per call of SetDefaultRunningModeProfibus. A null network gives false
            // without a cache entry.
            var lastScanned = scannedNetworks.FirstOrDefault(t => t.Item1 == network);
            if (null == lastScanned)
            {
                var hasMaster = NetworkHelper.GetConnectedNetworkInterfaces(graph, network).Any(np => np.RunningMode == "Master");
                lastScanned = new Tuple<Network, bool>(network, hasMaster);
                scannedNetworks.Add(lastScanned);
            }

            return lastScanned.Item2;
        }

        public static string NormalizeRuleNamespace(string @namespace)
        {
            if (string.IsNullOrEmpty(@namespace))
            {
                throw new ArgumentNullException(nameof(@namespace));
            }

            const string autoNamespace = ".Auto";
            if (@namespace.EndsWith(autoNamespace))
            {
                // IndexOf finds the first ".Auto", so "A.Auto.B.Auto" becomes "A", not "A.Auto.B".
                // "Rules.Auto" becomes "Rules".
                var substringStart = @namespace.IndexOf(autoNamespace, StringComparison.InvariantCulture);
                return @namespace[..substringStart];
            }

            return @namespace;
        }

        public static void ReplaceDeviceSubGraph(ISolutionGraph oldDeviceSubGraph, Device device, IRule rule, ISolutionGraph solutionGraph, IFactLocator factLocator)
        {
            // delete the device subgraph from the session
            if (!factLocator.Retract(oldDeviceSubGraph))
            {
                throw new RuleHelperException("oldDeviceSubGraph to replace did not exist");
            }

            // create a new subgraph from the new device and insert it in the session
            var candidateSkeletonGraph = solutionGraph.CreateSubGraphFromOutgoingEdges(device);
            factLocator.Insert(candidateSkeletonGraph, rule);

            // if oldDeviceSubGraph is no longer the currently accessible device subgraph, then it is cleared.
            if (factLocator.ResolveGlobal<ISolutionGraph>() != oldDeviceSubGraph)
            {
                oldDeviceSubGraph.Clear();
            }
        }

        public static void SetAndChangeSlots(IProductService productService, ISolutionGraph deviceGraph, Device device, Rack rack, out bool graphChanged)
        {
            graphChanged = false;
            // This overload only creates slots on a rack that has none. Hidden slots stay hidden,
            // unlike in the bool overload.
            var slotTypes = productService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType).ToList();

            if (!slotTypes.Any())
            {
                return;
            }

            if (!rack.GetSlots(deviceGraph).ToList().Any())
            {
                // Slots are added in ascending position order.
                foreach (var slot in slotTypes.OrderBy(item => item.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
                {
                    rack.Add(slot, deviceGraph);
                }

                graphChanged = true;
            }
        }

        public static bool SetAndChangeSlots(IProductService productService, ISolutionGraph deviceGraph, Device device, Rack rack)
        {
            var slotTypes = productService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType).ToList();

            if (!slotTypes.Any())
            {
                return false;
            }

            var slots = rack.GetSlots(deviceGraph).ToList();
            if (!slots.Any())
            {
                foreach (var slot in slotTypes.OrderBy(item => item.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
                {
                    rack.Add(slot, deviceGraph);
                }

                return true;
            }

            // If any slot is hidden, all slots are made visible and true is returned. If every
            // slot is already visible, the result is false.
            var visibleSlots = slots.Where(slot => slot.Visible).ToList();
            if (slots.Count <= visibleSlots.Count)
            {
                return false;
            }

            slots.ForEach(slot => slot.Visible = true);

            return true;
        }

        /// <summary>
        /// Setting the first free address, beginning from the top.
        /// </summary>
        /// <remarks>
        /// The addresses are searched from 1 to 125.
        /// The master gets address 2 if it is free, otherwise the first free address. Address 2 is reserved for the master,
        /// the other nodes get the first free addresses.
        ///
        /// If there are no free addresses left this method will set no address and return false
        /// </remarks>
        /// <param name="solutionGraph">The graph to use for the net to set the default addresses.</param>
        /// <param name="network">The profibus network so set the addresses to.</param>
        /// <returns>True if the addresses got set successful, False if there are no free addresses left.</returns>
        public static bool SetDefaultAddressProfibus(ISolutionGraph solutionGraph, Network network)
        {
            var networkInterfaces = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).ToList();
            var networkInterfacesWithAddress = networkInterfaces.Where(np => !string.IsNullOrEmpty(np.Address)).ToList();
            var networkInterfacesWithoutAddress = networkInterfaces.Where(np => string.IsNullOrEmpty(np.Address)).ToList();

            var usedIps = new List<int>();

            foreach (var iface in networkInterfacesWithAddress)
            {
                if (string.IsNullOrEmpty(iface.Address))
                {
                    continue;
                }

                // int.Parse throws on an existing address that is not an integer.
                usedIps.Add(int.Parse(iface.Address));
            }

            // Candidate addresses are 1 to 125, tried in ascending order.
            var addressSearch = Enumerable.Range(1, 125).ToList();

            // 2 setzen für den Master falls vorhanden
            var master = networkInterfacesWithoutAddress.FirstOrDefault(np => "Master" == np.RunningMode) ?? networkInterfacesWithAddress.FirstOrDefault(np => "Master" == np.RunningMode);

            if (null != master && string.IsNullOrEmpty(master.Address))
            {
                // The master gets 2 if it is free, otherwise the lowest free address. With 2
                // already used by another node and 1 free, the master gets 1.
                var freeIpAddr = usedIps.All(a => a != 2) ? 2 : FindNextFreeAddress(addressSearch, usedIps);
                if (freeIpAddr == null)
                {
                    return false;
                }

                master.Address = freeIpAddr.Value.ToString(CultureInfo.InvariantCulture);

                usedIps.Add(freeIpAddr.Value);
            }

            // Address 2 is always reserved from here on, even without a master, so other nodes
            // skip it. With nothing used, the others get 1, 3, 4, and so on.
            if (!usedIps.Any(ip => ip.Equals(2)))
            {
                usedIps.Add(2);
            }

            // restliche networkInterfaces setzen
            foreach (var np in networkInterfacesWithoutAddress.Where(x => x != master))
            {
                // Running out of addresses returns false midway. Addresses already set in this
                // call stay set.
                var freeIpAddr = FindNextFreeAddress(addressSearch, usedIps);
                if (freeIpAddr == null)
                {
                    return false;
                }

                np.Address = freeIpAddr.Value.ToString(CultureInfo.InvariantCulture);
                usedIps.Add(freeIpAddr.Value);
            }

            return true;
        }

        /// <summary>
        /// Setting the first free address, beginning from the top.
        /// </summary>
        /// <remarks>
        /// The algorithm will start at the 192.168.0.1 address, except if any node already has an address set, than the used addresses will be taken into account.
        /// All nodes without an address will get set to an address, in the order of the NetworkInterfaces.
        ///
        /// If there are no free addresses left this method will set no address and return false
        /// </remarks>
        /// <param name="solutionGraph">Graph to use for the net to set the addresses to.</param>
        /// <param name="network">The profinet network so set the addresses to.</param>
        /// <returns>True if the addresses got set successful, False if there are no free addresses left.</returns>
        public static bool SetDefaultAddressProfinet(ISolutionGraph solutionGraph, Network network)
        {
            var defaultStartIp = new IPAddress(new byte[] { 192, 168, 0, 1 });

            // IP-Adresse und Subnetzmaske von mindestens einem NetworkInterface holen
            // wenn keine SubnetMask vorhanden ist, wird eine 255.255.255.0 SubnetMaske verwendet
            var networkInterfaces = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network);

            var networkInterfacesWithoutAddress = new List<NetworkInterface>();
            var usedIps = new List<IPAddress>();
            IPAddress maxIp = null;
            IPAddress maxSubnetMask = null;

            foreach (var networkInterface in networkInterfaces)
            {
                if (!string.IsNullOrEmpty(networkInterface.Address))
                {
                    // IPAddress.Parse throws on an address string that is not valid.
                    var currentIp = IPAddress.Parse(networkInterface.Address);

                    if (maxIp == null)
                    {
                        maxIp = currentIp;
                    }

                    if (maxIp.Compare(currentIp) == 1)
                    {
                        maxIp = currentIp;
                    }

                    // The subnet mask comes from the first addressed interface that has one. Class
                    // C is the fallback.
                    if (maxSubnetMask == null)
                    {
                        if (!string.IsNullOrEmpty(networkInterface.SubnetMask))
                        {
                            maxSubnetMask = IPAddress.Parse(networkInterface.SubnetMask);
                        }
                    }

                    usedIps.Add(IPAddress.Parse(networkInterface.Address));
                }
                else
                {
                    // NetworkInterfaces sammeln die keine Adresse haben
                    networkInterfacesWithoutAddress.Add(networkInterface);
                }
            }

            if (maxIp == null)
            {
                maxIp = defaultStartIp;
            }

            if (maxSubnetMask == null)
            {
                maxSubnetMask = IpAddressHelper.SubnetMasks.ClassC;
            }

            // obersten IPRange berechnen (höchstmögliche IP)
            var maxAddress = IpAddressHelper.GetMaxAddress(maxIp, maxSubnetMask);

            // networkInterfaces setzen
            foreach (var networkInterface in networkInterfacesWithoutAddress)
            { // IPs setzen
                // With no address in use, the first node gets 192.168.0.1. Adding it to usedIps
                // makes every later node go through FindNextFreeIp.
                var freeIp = usedIps.Any() ? IpAddressHelper.FindNextFreeIp(usedIps, null, maxAddress) : defaultStartIp;

                // keine freie IP-Adresse mehr vorhanden
                if (freeIp == null)
                {
                    // Running out of free addresses returns false. Earlier assignments in this
                    // loop remain.
                    return false;
                }

                networkInterface.Address = freeIp.ToString();
                usedIps.Add(freeIp);
            }

            return true;
        }

        public static void SetDefaultDeviceProperties(IProductService productService, Device device, string alternativPropertiesContext = null)
        {
            DevicePropertiesHelper.SetDefaultDeviceProperties(productService, device, alternativPropertiesContext);
        }

        /// <summary>
        /// Setting for all given network interfaces the running-mode based on availabilitiy of software restrictions.
        /// </summary>
        /// <remarks>
        /// With this method, for all connected NetworkInterfaces in the given list,
        /// the RunningMode gets set accordingly to 1.) product data, 2.) Network preferences
        ///
        /// 1.) Some devices have a predefined Running-Mode. E.g. the CPU has always the master-mode.
        /// 2.) For other devices, the running-mode is set after the following rules (compare with <see cref="RunningModes"/>):
        ///     a.) Only one node of the same network can be "Master". If the network already hat a master node, this node gets "Slave".
        ///     b.) If the network does not have a master node, the given node gets "Master".
        ///     c.) If none of the preceding cases is true, the current node gets "Slave" (which is the default for all modules).
        /// </remarks>
        /// <param name="productService">The product service for access to product data.</param>
        /// <param name="solutionGraph">Solution graph from the actual solution.</param>
        /// <param name="networkInterfaces">List of <see cref="NetworkInterface"/>s to get set the running mode accordingly.</param>
        public static void SetDefaultRunningModeProfibus(IProductService productService, ISolutionGraph solutionGraph, IEnumerable<NetworkInterface> networkInterfaces)
        {
            var scannedNetworks = new List<Tuple<Network, bool>>();

            foreach (var networkInterface in networkInterfaces)
            {
                if (!NetworkHelper.IsConnected(solutionGraph, networkInterface))
                {
                    continue;
                }

                var device = solutionGraph.GetParent<Device>(networkInterface);
                if (null == device)
                {
                    throw new SolutionGraphException("device not found");
                }

                var runningModes = GetRunningModes(productService, solutionGraph, networkInterface, device.DeviceTypeId);

                var hasMaster = NetworkHasMaster(solutionGraph, networkInterface, scannedNetworks);
                // An interface that allows neither mode is treated as slave-only.
                if (!runningModes.Master && !runningModes.Slave)
                {
                    runningModes = new RunningModesTuple(false, true);
                }

                // An interface becomes master if it may be master and the network has none yet. A
                // master-only interface becomes master even when a master already exists. An
                // interface that allows both modes becomes slave once a master is present.
                if ((!hasMaster && runningModes.Master) || (runningModes.Master && !runningModes.Slave))
                {
                    networkInterface.RunningMode = "Master";
                    var network = NetworkHelper.GetNetwork(solutionGraph, networkInterface);
                    // The cache entry is replaced, so later interfaces on the same network see a
                    // master. It exists whenever NetworkHasMaster found a network for this
                    // interface.
                    var tuple = scannedNetworks.FirstOrDefault(t => t.Item1 == network);
                    if (tuple != null)
                    {
                        scannedNetworks.Remove(tuple);
                        scannedNetworks.Add(Tuple.Create(network, true));
                    }
                }
                else if (runningModes.Slave)
                {
                    networkInterface.RunningMode = "Slave";
                }
            }
        }

        public static void SetDefaultSubnetMaskProfinet(IEnumerable<NetworkInterface> networkInterfaces)
        {
            foreach (var networkInterface in networkInterfaces)
            {
                // The class C mask overwrites any mask already set on every interface passed in.
                networkInterface.SubnetMask = IpAddressHelper.SubnetMasks.ClassC.ToString();
            }
        }

        public static void SetNetworkingDefaults(IProductService productService, ISolutionGraph solutionGraph, Network network)
        {
            var networkInterfaces = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network);

            switch (network.NetworkType)
            {
                case "Ethernet":
                case "Profinet":
                    // Setting the masks first means SetDefaultAddressProfinet reads the class C
                    // mask.
                    SetDefaultSubnetMaskProfinet(networkInterfaces);
                    SetDefaultAddressProfinet(solutionGraph, network);
                    break;
                case "Profibus":
                    // Running modes must be set before the addresses, because address 2 goes to
                    // the interface whose RunningMode is "Master". The boolean results of both
                    // address setters are not used here.
                    SetDefaultRunningModeProfibus(productService, solutionGraph, networkInterfaces);
                    SetDefaultAddressProfibus(solutionGraph, network);
                    break;
                default:
                    // Any network type other than Ethernet, Profinet or Profibus throws.
                    throw new NotImplementedException();
            }
        }

        public static void SetSimaticSiplusCatalog(Device device, IProductService productService,
            int allowedMinTemperature = int.MaxValue, int allowedMaxTemperature = int.MinValue)
        {
            var simaticOldValue = device.GetProperty("SimaticCatalog") as string;
            var siplusOldValue = device.GetProperty("SiplusCatalog") as string;

            var family = productService.GetDeviceFamily(device.DeviceTypeId);
            var type = productService.GetDeviceTypeIds(family).FirstOrDefault(type => type == device.DeviceTypeId);
            var deviceProperties = productService.GetDeviceProperties(family, new DeviceType(type, family));

            // Only, if neither SIMATIC nor SIPLUS are selected, we set SIMATIC to true.
            if (simaticOldValue == bool.FalseString && siplusOldValue == bool.FalseString)
            {
                device.SetProperty("SimaticCatalog", bool.TrueString);
            }
            // The device has already been set to SIMATIC, no further changes required.
            else if (siplusOldValue == bool.FalseString)
            {
                // The device has already been explicitly set to false, but needs to be set to SIMATIC to not include during the order.
                if (simaticOldValue == bool.FalseString)
                {
                    device.SetProperty("SimaticCatalog", bool.TrueString);
                }
            }
            else
            {
                // When the allowed min / max temperatures are not default we need to switch to SIPLUS after auto selecting the ET200
                if (MinTemperatureNotDefaultOrNotAllowed(device, deviceProperties, allowedMinTemperature) || MaxTemperatureNotDefaultOrNotAllowed(device, deviceProperties, allowedMaxTemperature))
                {
                    // But only switch if the user has not manually toggled it
                    if (siplusOldValue != bool.TrueString)
                    {
                        device.SetProperty("SiplusCatalog", bool.TrueString);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the given rack to the next (shortest) fitting rack to set it to the most fitting rack.
        /// </summary>
        /// <param name="rack">Rack on which the length should be changed.</param>
        /// <param name="availableRacks">Available Racks for the rack.</param>
        /// <param name="modulesInRackWidth">Width of the modules in a rack.</param>
        public static void SetToShortestPossibleRack(Rack rack, IEnumerable<KeyValuePair<string, double>> availableRacks, double modulesInRackWidth)
        {
            var roundedModulesInRackWidth = Math.Round(modulesInRackWidth, 5);

            // Rounding to 5 decimals stops floating-point noise from rejecting an exact fit. For
            // example, 0.480000000001 m becomes 0.48 m and fits a 0.48 m rack.
            var shortestMatchingRack = availableRacks.Where(availableRack => roundedModulesInRackWidth <= availableRack.Value).OrderBy(fittingRack => fittingRack.Value)
                                                     .FirstOrDefault();

            // If no rack is long enough, the result is the default pair and the rack stays
            // unchanged. Mlfb is written only when the rack actually changes.
            if (!shortestMatchingRack.Equals(default(KeyValuePair<string, double>)) && shortestMatchingRack.Key != rack.Mlfb)
            {
                rack.Mlfb = shortestMatchingRack.Key;
            }
        }

        /// <summary>
        /// Changes some properties of the ArticleOrderItem to the dummy setting
        /// </summary>
        /// <param name="article">Article to change</param>
        public static void SetDummyProperties(Article article)
        {
            // Each property is written only when it differs from the dummy value.
            if (article.IsOrder)
            {
                article.IsOrder = false;
            }

            if (article.ProposedOrderQuantity != 0)
            {
                article.ProposedOrderQuantity = 0;
            }
        }

        private static int GetDefaultValueFromPropertyGridItem(PropertyGridItem propertyGridItem)
        {
            if (propertyGridItem == null)
            {
                return 0;
            }

            var propertyValue = propertyGridItem.DefaultValue;
            if (string.IsNullOrEmpty(propertyValue))
            {
                return 0;
            }

            // A default that cannot be parsed, a missing item and an empty default all give 0.
            int.TryParse(propertyValue, out var temperatureMax);
            return temperatureMax;
        }

        private static int GetDeviceProperty(Device device, string deviceProperty)
        {
            // A missing, non-string or non-numeric property reads as 0.
            if (device[deviceProperty] is string propertyValueString && int.TryParse(propertyValueString, out var propertyValue))
            {
                return propertyValue;
            }

            return 0;
        }

        private static bool MaxTemperatureNotDefaultOrNotAllowed(Device device, IList<PropertyGridItem> deviceProperties, int allowedMaxTemperature)
        {
            // Without a combo box item for TemperatureMax, the device always counts as not
            // default.
            if (deviceProperties.FirstOrDefault(installation => installation.SettingName == "TemperatureMax") is not PropertyGridComboBoxItem propertyItemMax)
            {
                return true;
            }

            var temperatureMax = GetDeviceProperty(device, "TemperatureMax");
            var temperatureMaxDefaultValue = GetDefaultValueFromPropertyGridItem(propertyItemMax);

            // Both limits must be exceeded. With a default of 60, an allowed value of 65 and a
            // device value of 70, the result is true. With a device value of 63, the result is
            // false.
            if (temperatureMax > temperatureMaxDefaultValue && temperatureMax > allowedMaxTemperature)
            {
                return true;
            }

            return false;
        }

        private static bool MinTemperatureNotDefaultOrNotAllowed(Device device, IList<PropertyGridItem> deviceProperties, int allowedMinTemperature)
        {
            // Without a combo box item for TemperatureMin, the device always counts as not
            // default.
            if (deviceProperties.FirstOrDefault(installation => installation.SettingName == "TemperatureMin") is not PropertyGridComboBoxItem propertyItemMin)
            {
                return true;
            }

            var temperatureMin = GetDeviceProperty(device, "TemperatureMin");
            var temperatureMinDefaultValue = GetDefaultValueFromPropertyGridItem(propertyItemMin);

            // Both limits must be undercut. With a default of 0, an allowed value of -10 and a
            // device value of -25, the result is true.
            if (temperatureMin < temperatureMinDefaultValue && temperatureMin < allowedMinTemperature)
            {
                return true;
            }

            return false;
        }
    }
}
