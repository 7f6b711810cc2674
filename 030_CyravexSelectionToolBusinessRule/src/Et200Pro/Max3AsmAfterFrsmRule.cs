/*
 * Flags a device when a module of article group RepairSwitchSaftyLocal is followed in the rack by
 * four slots that all hold DisconnectionModule modules. OnDeviceSelected collects those modules
 * and finds each one's slot position. It then walks the next four positions in order, counting
 * DisconnectionModule modules until an empty or other slot breaks the run. The first window whose
 * count passes three records one violation on the device, retracts the device and its graph, and
 * ends the check.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class Max3AsmAfterFrsmRule : BaseDeviceRuleEt200Pro
{
    public Max3AsmAfterFrsmRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        // Check for article group FRSM modules in racks
        List<Module>? frsmModules = SolutionProductHelper
            .GetPluggedModulesInRacksByArticleGroup(device, "RepairSwitchSaftyLocal", deviceGraph, ProductService)
            ?.ToList();

        if (null == frsmModules || !frsmModules.Any())
        {
            return;
        }

        // For each FRSM module found check if the next slots hold max. 3 DEMs
        foreach (Module repairSwitchModule in frsmModules)
        {
            Slot? repairSwitchModuleSlot = repairSwitchModule.GetSlotIncoming(deviceGraph);
            if (null == repairSwitchModuleSlot)
            {
                // A module returned as plugged must have an incoming slot, because its position
                // anchors the window; without one the rule aborts with a RuleException instead of
                // skipping the module.
                throw new RuleException(this, "a plugged module has no suitable slot.");
            }

            // The rack is the device's first unplugged Rack, the same for every module in the
            // loop; if there is none, the whole check ends without a violation.
            Rack? rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            // The window is the four positions right after the module: a module at position 2
            // gives positions 3 through 6, ordered so the count runs left to right.
            var slotsAfter4Slots = rack.GetSlots(deviceGraph)
                .Where(slot => slot.SlotPositionInRack > repairSwitchModuleSlot.SlotPositionInRack
                               && slot.SlotPositionInRack <= repairSwitchModuleSlot.SlotPositionInRack + 4)
                .OrderBy(slot => slot.SlotPositionInRack);

            int countDems = 0;
            foreach (var slot in slotsAfter4Slots)
            {
                Module? moduleInSlot = slot.PluggedModule(deviceGraph);
                if (null != moduleInSlot
                    && ProductService.IsMemberOfArticleGroup(moduleInSlot.Mlfb, "DisconnectionModule"))
                {
                    ++countDems;
                }

                // An empty slot or a module that is not part of the article group DEM ends the check.
                else
                {
                    // This ends only the current window; the remaining repair switch modules
                    // are still checked.
                    break;
                }

                // The window has at most four slots, so the count can only pass three on the
                // fourth slot, when all four positions hold DisconnectionModule modules.
                if (countDems > 3)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device, Rule = this
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);

                    return;
                }
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
