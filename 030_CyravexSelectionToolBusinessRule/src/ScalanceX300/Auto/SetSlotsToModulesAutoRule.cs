/*
 * Adds catalog slots to each ScalanceX300 module that has no outgoing slots yet. It replaces the
 * device sub-graph in the global graph only if at least one slot was added. When needs only the
 * base condition and a ScalanceX300 device, and Then inserts this rule's passed fact.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

public class SetSlotsToModulesAutoRule : BaseDeviceAutoRule {
    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ScalanceX300" == d.DeviceTypeId);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var graph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);
        var unpluggedModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);

        var foundUnpluggedModuleWithoutSlots = false;
        foreach (var module in unpluggedModules) {
            var moduleHasOutgoingSlots = module.GetSlotsOutgoing(deviceGraph).Any();
            if (moduleHasOutgoingSlots) {
                continue;
            }

            // Slot types are looked up under the fixed id ScalanceXR300, not the device's own type
            // id. They are ordered by SlotPositionInRack before the slots are created.
            var slots = ProductService.GetSlotTypes(module.Mlfb,
                    "ScalanceXR300")
                .OrderBy(st => st.SlotPositionInRack)
                .Select(SolutionFactory.CreateSlot);

            foreach (var slot in slots) {
                module.AddSlots(graph, slot);
                // The flag is set inside the loop, so a module whose catalog lists no slot types
                // does not trigger the replacement.
                foundUnpluggedModuleWithoutSlots = true;
            }
        }

        if (foundUnpluggedModuleWithoutSlots) {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, graph, FactLocator);
        }
    }

    public override void Then() {
        base.Then();
        FactLocator.Insert(new RulePassedFact<SetSlotsToModulesAutoRule>(), this);
    }
}
