/*
 * Adds missing connections from an ET200 AL device's interface module to the first modules it must
 * reach, when the device has at least two racks. For each device graph it is given,
 * OnDeviceSelected queues one six-element constraint in WhenResults for every link that is not
 * there yet. Then reads these back grouped by device and adds the connections to the global
 * solution graph. It then swaps the device sub-graph through RuleHelper and ends by inserting this
 * rule's passed fact, which also happens on its early exit.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

#pragma warning disable CS1591

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    public class ConnectInterfaceModuleWithIoModulesAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null)
                return;

            var device = GetDevice(deviceGraph);

            if (null == device)
                return;

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // if only one rack exists, there's no reference needed to connect with.
            if (!racks.Any() || racks.Count < 2)
                return;

            // Only the first plugged module of group Interfacemodule is used; if there is none,
            // nothing is connected.
            var interfaceModule = SolutionProductHelper
                                             .GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService).FirstOrDefault();

            if (null == interfaceModule)
                return;

            var connections = deviceGraph.GetConnections(interfaceModule).ToList();

            // everything's connected correctly
            if (connections.Count == 2)
                return;


            // The module in the slot following the interface module's incoming slot is its
            // neighbour in the first rack.
            var firstSuccessorSlotOfFirstRack = interfaceModule
                .GetSlotsIncoming(deviceGraph)
                .FirstOrDefault()
                .GetSuccessorSlot(deviceGraph);

            var firstSuccessorModuleOfFirstRack = firstSuccessorSlotOfFirstRack.PluggedModule(deviceGraph);

            // second rack
            var slotOfSecondRack = racks[1].GetSlot(0, deviceGraph);
            var firstModuleInSecondRack = slotOfSecondRack.PluggedModule(deviceGraph);

            // Each entry carries the graph, device, interface module, target module, source
            // position and target position. The first-rack neighbour uses positions "1" and "0";
            // the second-rack module uses "0" and "0". A target that an existing connection
            // already reaches by Id is skipped.
            if (firstSuccessorModuleOfFirstRack != null)
                if (!connections.Any(connection => connection.Target is Model.Module && ((Model.Module)connection.Target).Id == firstSuccessorModuleOfFirstRack.Id))
                    WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, interfaceModule, firstSuccessorModuleOfFirstRack, "1", "0" }, this));

            // With no module in the second rack's first slot, at most the first-rack link has been
            // queued.
            if (null == firstModuleInSecondRack)
                return;

            // if the connection already exists, don't add the connection
            if (!connections.Any(connection => connection.Target is Model.Module && ((Model.Module)connection.Target).Id == firstModuleInSecondRack.Id))
                WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, interfaceModule, firstModuleInSecondRack, "0", "0" }, this));
        }

        public override void Then()
        {
            base.Then();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            // Constraints are grouped per device; within a group the graph, device and interface
            // module are shared, and only the target and positions are read per entry.
            var allConstraints = GetWhenResultObjects<object[]>().ToList();
            // Arrays of any other length fall into a group keyed by null. Its first entry fails
            // the length test, so that group adds nothing.
            foreach (var constraints in allConstraints.GroupBy(c => c.Length == 6 ? c[1] : null).Select(g => g.ToList()))
            {
                var any = constraints.First();
                if (any.Length == 6)
                {
                    var updatedSolutionGraph = any[0] as ISolutionGraph;
                    var updatedDevice = any[1] as Model.Device;
                    var interfaceModule = any[2] as Model.Module;
                    // Entries keep their order, so index i in otherModules matches constraints[i]
                    // when the positions are read.
                    var otherModules = constraints.Select(a => a[3] as Model.Module).ToList();

                    for (var i = 0; i < otherModules.Count; i++)
                    {
                        var otherModule = otherModules[i];
                        var sourceSlotPosition = constraints[i][4].ToString();
                        var targetSlotPosition = constraints[i][5].ToString();

                        // A single null value or empty position stops the whole run. The passed
                        // fact is inserted and Then returns, so later entries and groups are not
                        // processed and no sub-graph is replaced.
                        if (updatedSolutionGraph == null || null == updatedDevice || null == interfaceModule || null == otherModule || string.IsNullOrEmpty(sourceSlotPosition) || string.IsNullOrEmpty(targetSlotPosition))
                        {
                            FactLocator.Insert(new RulePassedFact<ConnectInterfaceModuleWithIoModulesAutoRule>(), this);
                            return;
                        }

                        // Connections go into the global graph resolved above, not the stored
                        // device graph; both graphs are then handed to ReplaceDeviceSubGraph.
                        var connection = SolutionFactory.CreateEt200AlConnection(sourceSlotPosition, targetSlotPosition);
                        connection.SetBooleanProperty("AutoGenerate", true);
                        solutionGraph.Add(connection, interfaceModule, otherModule);
                    }

                    // Set new solution graph
                    RuleHelper.ReplaceDeviceSubGraph(updatedSolutionGraph, updatedDevice, this, solutionGraph, FactLocator);
                }
            }

            FactLocator.Insert(new RulePassedFact<ConnectInterfaceModuleWithIoModulesAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // IterateDevices receives a predicate that keeps only devices whose DeviceTypeId is
            // ET200_AL.
            return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
