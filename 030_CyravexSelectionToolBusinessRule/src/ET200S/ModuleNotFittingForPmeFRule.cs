/*
 * For every plugged module in the PowermodulePmeFpp or PowermodulePmeFpm group, checks the module
 * plugged in the next slot of the rack. That neighbour must be in one of those two groups or in
 * AvailableForPmeF. The first neighbour that is not produces an Error violation with no involved
 * objects, and the device and its graph are retracted. When limits the rule to a passing base
 * check and an ET200_S device match.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ModuleNotFittingForPmeFRule : BaseDeviceRuleEt200S
{
    public ModuleNotFittingForPmeFRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var articleGroupIntended = new List<string>
        {
            "PowermodulePmeFpp",
            "PowermodulePmeFpm",
        };
        var pmeF = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
            device,
            articleGroupIntended,
            deviceGraph,
            ProductService,
            false).ToList();


        if (!pmeF.Any())
        {
            return;
        }

        // A module with no incoming slot, no successor slot or an empty successor slot is skipped,
        // so such a module at the end of the rack or before a gap never fails.
        foreach (var module in pmeF)
        {
            var pmeFIncomingSlot = module.GetSlotIncoming(deviceGraph);
            if (pmeFIncomingSlot == null)
            {
                continue;
            }

            var pmeFOutgoingSlot = pmeFIncomingSlot.GetSuccessorSlot(deviceGraph);
            if (pmeFOutgoingSlot == null)
            {
                continue;
            }

            var pmeFOutgoingModule = pmeFOutgoingSlot.PluggedModule(deviceGraph);
            if (pmeFOutgoingModule == null)
            {
                continue;
            }

            // For example, with two such modules side by side, the first passes, and the second is
            // then judged by the module in its own successor slot.
            if (ProductService.IsMemberOfArticleGroup(pmeFOutgoingModule.Mlfb, "PowermodulePmeFpm")
                || ProductService.IsMemberOfArticleGroup(pmeFOutgoingModule.Mlfb, "PowermodulePmeFpp")
                || ProductService.IsMemberOfArticleGroup(
                    pmeFOutgoingModule.Mlfb,
                    "AvailableForPmeF"))
            {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            return;
        }
    }

    public override bool When()
    {
        var baseCheck = base.When();
        if (baseCheck is false)
        {
            return false;
        }

        var et200SDevices = IterateDevices(d => d.DeviceTypeId == "ET200_S");
        return et200SDevices;
    }
}
