/*
 * Auto rule that makes the Profinet ports of modules in NetworkTransitions devices match the ports
 * their plugged bus adapters provide. When walks the matching devices, and OnDeviceSelected checks
 * each rack module whose AccessoryType property matches the constant. For such a module it pairs
 * the two non-virtual Profinet interfaces with up to two bus adapters, rewrites their ports
 * through FixPorts or RemovePorts, and then strips the adapters' own network interfaces. A device
 * whose ports changed gets one subgraph replacement, and the rule marks itself done whenever the
 * base check passes.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.NetworkTransitions.Auto
{
    public class AdjustPnPnCouplerNetworkInterfaces : PureBaseDeviceRule
    {
        /// <summary>
        /// Product property value that HasTwoBusAdapters compares against, after conversion with
        /// As(Unit.String).
        /// </summary>
        private const string AccessoryType = "NetworkTransitions_PNPNCouplerV4x";

        public AdjustPnPnCouplerNetworkInterfaces()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Lines up the interface's ports, by position, with the virtual-interface ports the
        /// adapter's product provides for the same network type. Returns true when the counts
        /// differ or a port was rewritten. Example: 3 actual and 2 designed ports adds actual[2],
        /// removes none and compares indexes 0 and 1. Example: 1 actual and 3 designed adds none,
        /// removes designed[1] and designed[2] with their cables and compares index 0.
        /// </summary>
        private bool FixPorts(NetworkInterface networkInterface, Accessory busAdapter)
        {
            var actualPorts = ProductService.GetNetworkInterfacesWithNetworkPorts(busAdapter.Mlfb)
                .Where(n => n.Key.NetworkType == networkInterface.NetworkType)
                .Where(n => n.Key.IsVirtual)
                .SelectMany(n => n.Value)
                .ToList();

            // Clears the links on the product ports before some of them are added to the graph
            // below.
            foreach (var busAdapterPort in actualPorts)
            {
                busAdapterPort.Source = null;
                busAdapterPort.Target = null;
            }

            var designedPorts = NetworkHelper.GetPorts(SolutionGraph, networkInterface).ToList();
            // Only the surplus actual ports are added; Skip yields nothing when the design already
            // has as many ports or more.
            NetworkHelper.AddPorts(SolutionGraph, networkInterface, actualPorts.Skip(designedPorts.Count));

            // Removes the designed ports beyond the actual count, resetting their cables before
            // each port is deleted.
            for (var i = actualPorts.Count; i < designedPorts.Count; i++)
            {
                RemoveCables(designedPorts[i]);
                SolutionGraph.Remove(designedPorts[i]);
            }

            var changes = false;
            for (var i = 0; i < System.Math.Min(actualPorts.Count, designedPorts.Count); i++)
            {
                var designedPort = designedPorts[i];
                var actual = actualPorts[i];

                // A different plug type invalidates the attached cables, so they are reset before
                // the port takes the actual plug type, sort and name.
                if (designedPort.PlugTypeGroup != actual.PlugTypeGroup)
                {
                    RemoveCables(designedPort);
                    designedPort.PlugTypeGroup = actual.PlugTypeGroup;
                    designedPort.Sort = actual.Sort;
                    designedPort.Name = actual.Name;
                    changes = true;
                }
            }

            return actualPorts.Count != designedPorts.Count || changes;
        }

        /// <summary>
        /// Bus adapters are the module's accessory sub-articles that the product service places in
        /// the BusAdapter article group.
        /// </summary>
        private IEnumerable<Accessory> GetBusAdapters(Module module)
        {
            return module.GetSubArticles<Accessory>(SolutionGraph).Where(a => this.ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusAdapter"));
        }

        private bool HasTwoBusAdapters(IArticle article)
        {
            return ProductService.GetArticlePropertyValue(article.Mlfb, "AccessoryType") == AccessoryType.As(Unit.String);
        }

        /// <summary>
        /// Changes from all modules are OR-ed together, so the device subgraph is replaced at most
        /// once, after every module has been processed.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            var modules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph);
            var changes = false;
            foreach (var module in modules)
            {
                if (HasTwoBusAdapters(module))
                {
                    var designedProfinetInterfaces = module.GetNetworkInterfaces(SolutionGraph).Where(n => n.NetworkType == "Profinet" && !n.IsVirtual).ToList();
                    // Modules that do not have exactly two non-virtual Profinet interfaces are
                    // left unchanged.
                    if (designedProfinetInterfaces.Count == 2)
                    {
                        var busAdapters = GetBusAdapters(module).ToList();
                        if (busAdapters.Count >= 1)
                        {
                            changes |= FixPorts(designedProfinetInterfaces[0], busAdapters[0]);

                            // With a single adapter the second interface keeps no ports. Adapters
                            // beyond the second never supply ports.
                            if (busAdapters.Count < 2)
                            {
                                changes |= RemovePorts(designedProfinetInterfaces[1]);
                            }
                            else
                            {
                                changes |= FixPorts(designedProfinetInterfaces[1], busAdapters[1]);
                            }

                            // Every adapter loses its own network interfaces, including a third or
                            // later adapter.
                            foreach (var busAdapter in busAdapters)
                            {
                                changes |= RemoveNetworkInterfaces(busAdapter);
                            }
                        }
                    }
                }
            }

            if (changes)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        /// <summary>
        /// Resets the physical networking of each transmission medium reachable from the port's
        /// target connector. A port whose Target is not an IConnector has nothing to reset, and the
        /// device list returned through out is not used.
        /// </summary>
        private void RemoveCables(Port port)
        {
            var connector = port.Target as IConnector;
            foreach (var transmissionMedium in null == connector ? Enumerable.Empty<ITransmissionMedium>() : NetworkHelper.GetTransmissionMediums(SolutionGraph, connector))
            {
                List<Device> devices = default;
                NetworkHelper.ResetPhysicalNetworkingProperties(SolutionGraph, transmissionMedium, out devices);
            }
        }

        /// <summary>
        /// Deletes all network interfaces of the accessory and reports whether there were any.
        /// </summary>
        private bool RemoveNetworkInterfaces(Accessory article)
        {
            var networkInterfaces = article.GetNetworkInterfaces(SolutionGraph).ToList();
            SolutionGraph.Remove(networkInterfaces);
            return networkInterfaces.Count > 0;
        }

        /// <summary>
        /// Removes every port of the interface together with its cables, and returns true when at
        /// least one port existed.
        /// </summary>
        private bool RemovePorts(NetworkInterface networkInterface)
        {
            var ports = NetworkHelper.GetPorts(SolutionGraph, networkInterface).ToList();
            foreach (var port in ports)
            {
                RemoveCables(port);
                SolutionGraph.Remove(port);
            }
            return ports.Count > 0;
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IterateDevices(d => d.DeviceTypeId == "NetworkTransitions");

            // The rule is marked done and returns true whenever the base check passes, whether or
            // not any device changed.
            this.MarkAsDone<AdjustPnPnCouplerNetworkInterfaces>();
            return true;
        }
    }
}
