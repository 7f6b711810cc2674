/*
 * Removes motion-control networks from the graph when a control electronics group and its CPU
 * logical connection are removed in the same change set. When is the guard: it rejects a null
 * change set and needs both removals to be present. Then hands the change set's removed logical
 * connections to CollectNetworksToRemove. That method maps each CPU connection's target device to
 * the first motion-control network containing it. Then removes all collected networks in one call.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.CE.Infrastructure.Rules
{
    internal class RemoveCPUNetworkRule : IGraphManipulationRule
    {
        public string Name => GetType().Name;

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }

            // Both removals must be present: a removed CPU connection without a removed control
            // electronics group does not trigger the rule, and neither does the reverse.
            return changeSet.IsExtensibleGroupRemoved<ControlElectronicsGroupType>() && changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.ControlElectronicsCPUConnection);
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            // Then does not check changeSet for null, so it relies on When having accepted the
            // change set first.
            var networksToRemove = CollectNetworksToRemove(graph, changeSet.RemovedLogicalConnections).ToArray();
            graph.Remove(networksToRemove);
        }
        public static IEnumerable<INetwork> CollectNetworksToRemove(IGraph graph, IEnumerable<ILogicalConnection> connections)
        {
            var ctrlElecCPUConnections =
                connections.Where(lc => lc.ConnectionTypeId == LogicalConnectionGuids.ControlElectronicsCPUConnection);
            var networksToRemove = new List<INetwork>();
            foreach (var con in ctrlElecCPUConnections)
            {
                // The connection's Target is the device looked up among each network's connected
                // devices.
                var cpuId = con.Target.Id;
                // Only the first matching motion-control network per CPU is taken. If two removed
                // connections target the same CPU, that network is added to the list twice.
                var networkToRemove = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).FirstOrDefault(x => x.GetConnectedDevices().Any(c => c.Id == cpuId));

                // A CPU that is in no motion-control network adds nothing.
                if (networkToRemove != null)
                {
                    networksToRemove.Add(networkToRemove);
                }
            }

            return networksToRemove;
        }

    }
}
