/*
 * Reports an error when an additional-terminal load group on an ET200_S device is full but its
 * first and last modules carry "Terminalmodule" accessories of different heights. The first and
 * last modules are found by rack slot position. Load groups come from the device's
 * ILoadGroupsEt200SFact. Groups that are not full, or whose end modules lack a terminal-module
 * accessory, are skipped. The first mismatch adds one violation carrying both heights and then
 * retracts the device and graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AdditionalTerminalEndsOnWrongTeRule : BaseDeviceRuleEt200S
{

    public AdditionalTerminalEndsOnWrongTeRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        var loadGroupsEt200SFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this)
                                              .FirstOrDefault(fact => fact.Device == device);
        if (null == loadGroupsEt200SFact)
        {
            return;
        }

        if (!loadGroupsEt200SFact.LoadGroupsAdditionalTerminal.Any())
        {
            return;
        }

        foreach (var loadGroupModule in loadGroupsEt200SFact.LoadGroupsAdditionalTerminal)
        {
            // Groups that are not full are reported by AdditionalTerminalHasNoEndRule, so this
            // rule only compares the ends of full groups.
            if (!loadGroupModule.IsFull)
            {
                continue;
            }

            // Sorting by the incoming slot's SlotPositionInRack makes First and Last the leftmost
            // and rightmost modules of the group in the rack.
            var orderedModules = loadGroupModule.Modules.OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack)
                                                .ToList();

            var firstMod = orderedModules.First();
            var lastMod = orderedModules.Last();

            var accessory1 = firstMod.GetAccessories(deviceGraph).FirstOrDefault(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Terminalmodule"));
            var accessory2 = lastMod.GetAccessories(deviceGraph).FirstOrDefault(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Terminalmodule"));

            // If either end has no terminal-module accessory, there is no height to compare, so
            // the group is skipped rather than reported.
            if ((null == accessory1) || (null == accessory2))
            {
                continue;
            }

            var height1 = ProductService.GetArticlePropertyValue(accessory1.Mlfb, "Height");
            var height2 = ProductService.GetArticlePropertyValue(accessory2.Mlfb, "Height");
            // Equal heights mean the group starts and ends on the same height of terminal module,
            // so it is accepted.
            if (height1 == height2)
            {
                continue;
            }

            // InvolvedObjects holds the last module's height at index 0 and the first module's
            // height at index 1.
            ConstraintViolations.Add(new RuleConstraintViolation
                                     {
                                         Object = device,
                                         Rule = this,
                                         InvolvedObjects = new object[] { height2, height1 }
                                     } // Reversed positions, so it works as needed in reportResolution
            );
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            return;
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d=>d.DeviceTypeId == "ET200_S");
    }
}
