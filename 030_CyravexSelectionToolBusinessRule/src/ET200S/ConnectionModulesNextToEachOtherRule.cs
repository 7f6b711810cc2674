/*
 * Reports an error when two PowermoduleConnectionPmx modules of an ET200_S device sit in
 * neighbouring slots, unless the device's FailsafeType is "ProfiSafe". The modules are sorted by
 * the rack position of their incoming slot, and the module in each one's successor slot is looked
 * up in the same list.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConnectionModulesNextToEachOtherRule : BaseDeviceRuleEt200S {
    public ConnectionModulesNextToEachOtherRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);
        
        if (device["FailsafeType"] as string == "ProfiSafe") {
            return;
        }
        
        var modulesInRackInBusSegments = device
            .GetPluggedModulesInRacksByArticleGroup("PowermoduleConnectionPmx", deviceGraph, ProductService)
            .OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack)
            .ToList();

        // Fewer than two such modules can never be neighbours, so the search is skipped.
        if (modulesInRackInBusSegments.Count < 2) {
            return;
        }
        
        foreach (var module in modulesInRackInBusSegments) {
            var successorSlot = module
                .GetSlotIncoming(deviceGraph)
                .GetSuccessorSlot(deviceGraph);
            
            // A null successor slot means nothing follows this module's slot, so it has no
            // neighbour after it.
            if (null == successorSlot) {
                continue;
            }

            var successorModule = successorSlot.PluggedModule(deviceGraph);

            // An empty successor slot means this module has no neighbour; continue with the next one.
            if (null == successorModule) {
                continue;
            }
            
            // Example: if the module in the slot after the one at position 3 is itself in the
            // list, the pair counts as adjacent and one violation is recorded.
            if(modulesInRackInBusSegments.Contains(successorModule))
            {
                ConstraintViolations.Add(new RuleConstraintViolation {
                    Object = device,
                    Rule = this
                });
            
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
