/*
 * Reports an error when a module of the NeedsDistancemodule article group plugged into an ET200_S
 * device is followed by a module outside the DistanceModule group. For each such module the code
 * walks from its incoming slot to the successor slot and the module plugged there.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class DirectStarterNoDistanceModuleRule : BaseDeviceRuleEt200S {
    public DirectStarterNoDistanceModuleRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (device == null) {
            return;
        }

        var neededModules = device.GetPluggedModulesInRacksByArticleGroup("NeedsDistancemodule", deviceGraph, ProductService).ToList();

        if (!neededModules.Any()) {
            return;
        }

        foreach (var module in neededModules) {
            var incomingSlot = module.GetSlotIncoming(deviceGraph);

            // A missing incoming slot, successor slot or successor module each skips this module,
            // so a module with nothing plugged after it passes.
            if (incomingSlot == null) {
                continue;
            }

            var successorSlot = incomingSlot.GetSuccessorSlot(deviceGraph);

            if (successorSlot == null) {
                continue;
            }

            var pluggedModule = successorSlot.PluggedModule(deviceGraph);

            if (pluggedModule == null) {
                continue;
            }

            var isDistanceModule = ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "DistanceModule");

            if (isDistanceModule) {
                continue;
            }
            
            // Only the first offending module is reported, in InvolvedObjects, and the method
            // returns after retracting device and graph.
            ConstraintViolations.Add(new RuleConstraintViolation {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] {module}
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            return;
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
