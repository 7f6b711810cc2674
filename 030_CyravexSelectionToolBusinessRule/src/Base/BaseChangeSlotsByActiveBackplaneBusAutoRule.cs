/*
 * Limits the visible rack slots when the device's ActiveBackplaneBus property is truthy, using the
 * ActiveBackplaneBusSlots key value as the allowed count.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseChangeSlotsByActiveBackplaneBusAutoRule : BaseChangeSlotsAutoRule
{
    protected override void MarkRuleAsDone()
    {
        this.MarkAsDone<ChangeSlotsByActiveBackplaneBusAutoRule>();
    }

    protected override int AllowedSlotCount(Device device, Rack rack)
    {
        // A missing key value means zero allowed slots.
        return device.GetKeyValueAsInt("ActiveBackplaneBusSlots") ?? 0;
    }

    protected override bool ConditionForRuleToTrigger(Device device)
    {
        return device.GetProperty("ActiveBackplaneBus").IsTruthy();
    }

    protected override bool ShouldSlotBeVisible(Slot slot, int allowedSlotCount)
    {
        if (slot.Name.Equals("0", StringComparison.InvariantCultureIgnoreCase))
        {
            return false;
        }

        // Two positions are added to the allowed count: with 4 allowed, positions up to 6 stay
        // visible, while a slot named 0 is always hidden.
        var maxSlotCount = allowedSlotCount + 2;
        return slot.SlotPositionInRack <= maxSlotCount;
    }
}
