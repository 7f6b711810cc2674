/*
 * Finds every device of type SiplusRic with more than one outgoing EngineeringSoftware connection
 * and queues a repair that splits it into copies. The first connection stays on the original
 * device. Each further connection is moved onto a fresh copy of the device, which is added under
 * the original's parent and given a unique name within its project. The repairs are collected as
 * deferred actions and do not touch the graph until the list they are added to is run.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    internal class SiplusRicOneToOneConnectionRepairer
    {
        private readonly ISolutionGraph _solutionGraph;

        public SiplusRicOneToOneConnectionRepairer(ISolutionGraph solutionGraph)
        {
            _solutionGraph = solutionGraph;
        }

        /// <summary>
        /// Devices are chosen now, but the fixes run later. It returns false when no device
        /// qualifies, and repairActions is then left untouched.
        /// </summary>
        internal bool TryAppendRepairActions(RepairActionList repairActions)
        {
            var newActions = new System.Collections.Generic.List<System.Action>();
            _solutionGraph.GetIdentifiables<Device>().Where(x => x.DeviceTypeId == "SiplusRic")
                .Where(HasOneToManyConnections)
                .ForEach(x => newActions.Add(() => FixOneToManyConnections(x)));

            if (!newActions.Any())
            {
                return false;
            }

            repairActions.AddRange(newActions);
            return true;
        }

        private bool HasOneToManyConnections(Device siplusRicDevice)
        {
            return GetEngineeringSoftwareConnections(siplusRicDevice).Count() > 1;
        }

        /// <summary>
        /// For example, with three EngineeringSoftware connections, the first is kept and two
        /// copies are made, each taking over one of the remaining connections.
        /// </summary>
        private void FixOneToManyConnections(Device siplusRicDevice)
        {
            var factory = new SolutionGraphFactory();
            foreach (var newConnection in GetEngineeringSoftwareConnections(siplusRicDevice).Skip(1))
            {
                var copyOfDevice = CreateCopyOfDevice(siplusRicDevice, factory);
                if (copyOfDevice != null)
                {
                    ChangeNameToBeUnique(copyOfDevice, _solutionGraph.GetProject(siplusRicDevice));
                }

                // Changing the connection source detaches it from the original device, so the
                // original keeps only the first connection.
                newConnection.Source = copyOfDevice;
            }
        }

        private System.Collections.Generic.IEnumerable<Connection> GetEngineeringSoftwareConnections(Device siplusRicDevice)
        {
            return _solutionGraph.GetDirectOutgoingConnections(siplusRicDevice).Where(x => x.ConnectionType == "EngineeringSoftware");
        }

        private Device CreateCopyOfDevice(Device siplusRicDevice, SolutionGraphFactory solutionGraphFactory)
        {
            // The copy is built from the subgraph of the device's outgoing edges and placed under
            // the same parent as the original.
            var subGraph = _solutionGraph.CreateSubGraphFromOutgoingEdges(siplusRicDevice);
            var copy = solutionGraphFactory.CreateGraphFromPrototype(subGraph, false);
            _solutionGraph.AddSubGraph(solutionGraphFactory, copy, _solutionGraph.GetParent(siplusRicDevice));
            // The copied SiplusRic device is found by type among the new nodes, and the result is
            // null if none is there.
            return copy.Nodes.OfType<Device>().FirstOrDefault(d => d.DeviceTypeId == "SiplusRic");
        }

        private void ChangeNameToBeUnique(Graph.INode newSoftware, Project project)
        {
            // Only SiplusRic names in the same project count for uniqueness, and the new name is
            // built from the base "SiplusRic" with the "{0}_{1}" pattern.
            var existingNames = _solutionGraph.GetDevices(project).Where(x => x.DeviceTypeId == "SiplusRic").Select(x => x.Name);
            newSoftware.Name = NameHelper.CreateUniqueName("SiplusRic", "{0}_{1}", existingNames, true);
        }
    }
}
