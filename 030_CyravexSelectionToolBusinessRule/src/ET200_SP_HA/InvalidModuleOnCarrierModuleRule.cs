/*
 * Rejects an ET200_SP_HA device when a carrier module has, within the slots it spans, a plugged
 * module that is neither periphery nor a terminal block cover. Each module in the device's racks
 * is mapped to its carrier module, and each carrier module's span is scanned from its own slot.
 * The first hit gives the device one violation, and both the device and its graph are retracted.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class InvalidModuleOnCarrierModuleRule : BaseDeviceRuleEt200SpHa
{
    public InvalidModuleOnCarrierModuleRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(Device device)
    {
        if (device is null)
        {
            return;
        }

        var hasInvalidModuleOnCarrierModule = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                                                    .Select(GetCarrierModule)
                                                    .Where(cm => cm != null)
                                                    .ToList()
                                                    .Any(HasInvalidlyPlacedModule);

        if (!hasInvalidModuleOnCarrierModule)
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        FactLocator.Retract(device);
        RetractDeviceGraph(device);
    }

    private bool HasInvalidlyPlacedModule(Accessory carrierModule)
    {
        var carrierModuleSlot = SolutionGraph.GetSlot(carrierModule);
        if (carrierModuleSlot is null)
        {
            return false;
        }

        var maximumModules = GetCarrierModuleMaxModuleCount(carrierModule.Mlfb);
        var rack = carrierModuleSlot.GetRack(SolutionGraph);
        if (rack is null)
        {
            return false;
        }

        var slots = rack.GetOrderedSlots(SolutionGraph, false).ToList();

        // The span end is clipped to the rack's right-most slot. Example: a carrier at position 2
        // with a maximum of 4 covers 2 to 5, and if the right-most position is 4 the loop stops at
        // 4. Indexing slots by position relies on each list index equalling its
        // SlotPositionInRack.
        var lastSlotPosition = Math.Min(carrierModuleSlot.SlotPositionInRack + maximumModules - 1, RightMostSlot(slots));
        for (var pos = carrierModuleSlot.SlotPositionInRack; pos <= lastSlotPosition; pos++)
        {
            if (HasInvalidModuleAt(slots[pos]))
            {
                return true;
            }
        }

        return false;
    }

    private bool HasInvalidModuleAt(Slot slot)
    {
        if (null == slot)
        {
            return false;
        }

        var module = slot.PluggedModule(SolutionGraph);
        if (null == module)
        {
            return false;
        }

        var isPeriphery = IsPeriphery(module);
        var isTerminalModuleCover = IsTerminalblockCover(module);

        return !(isPeriphery || isTerminalModuleCover);
    }

    /// <summary>
    /// Max throws on an empty slot list.
    /// </summary>
    private static int RightMostSlot(System.Collections.Generic.IEnumerable<Slot> slots) => slots.Max(s => s.SlotPositionInRack);

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
    }
}
