/*
 * Prepares a cloned solution graph for reuse by deleting every network, plug and cable it holds
 * and then clearing the stored layout of each remaining device. RepairGraphAfterClone changes the
 * passed graph in place and returns nothing, so callers keep working with the same instance.
 */
namespace Cyravex.Base.Prism.SelectionTool.Helper
{
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Network;

    public class CloneGraphHelper
    {
        public static void RepairGraphAfterClone(ISolutionGraph clonedGraph)
        {
            // ToList takes a snapshot of the networks first, so the Remove calls do not change the
            // sequence the loop is walking; the plug and cable loops below rely on the same
            // snapshot.
            foreach (var network in clonedGraph.GetIdentifiables<Network>().ToList())
            {
                clonedGraph.Remove(network);
            }

            foreach (var plug in clonedGraph.GetIdentifiables<Plug>().ToList())
            {
                clonedGraph.Remove(plug);
            }

            foreach (var cable in clonedGraph.GetIdentifiables<Cable>().ToList())
            {
                clonedGraph.Remove(cable);
            }

            // Devices stay in the graph; only X, Y, Visibility and Placement are set to null in
            // each of the three property groups, and the Dc24VoltProperties group also loses
            // LevelId and LevelPosition.
            foreach (var device in clonedGraph.GetIdentifiables<Device>().ToList())
            {
                device.LogicalNetworkProperties.X = null;
                device.LogicalNetworkProperties.Y = null;
                device.LogicalNetworkProperties.Visibility = null;
                device.LogicalNetworkProperties.Placement = null;

                device.PhysicalNetworkProperties.X = null;
                device.PhysicalNetworkProperties.Y = null;
                device.PhysicalNetworkProperties.Visibility = null;
                device.PhysicalNetworkProperties.Placement = null;

                device.Dc24VoltProperties.X = null;
                device.Dc24VoltProperties.Y = null;
                device.Dc24VoltProperties.Visibility = null;
                device.Dc24VoltProperties.Placement = null;
                device.Dc24VoltProperties.LevelId = null;
                device.Dc24VoltProperties.LevelPosition = null;
            }
        }
    }
}
