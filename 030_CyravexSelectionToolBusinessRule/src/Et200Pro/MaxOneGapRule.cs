/*
 * Checks the empty slots in the first rack of a device. Once more than one empty slot has been
 * seen, the next occupied slot records one violation on the last empty slot seen, with the device
 * as parent, and ends the check.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxOneGapRule : BaseDeviceRuleEt200Pro
{
    public MaxOneGapRule()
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

        Rack? rack = deviceGraph.GetRacks(device).FirstOrDefault();
        if (null == rack)
        {
            return;
        }

        int emptySlotCount = 0;
        var slots = rack.GetSlots(deviceGraph).ToList();
        Slot? emptySlot = null;

        // The loop starts at index 1, so the first slot is never counted. Empty slots add up
        // across the whole rack and are not reset by an occupied slot, and empty slots at the end
        // never trigger a violation.
        for (int i = 1; i < slots.Count; i++)
        {
            int countArticlesInOneSlot = slots[i].GetArticlesAll(deviceGraph).Count();
            // Example: slots X, A, empty, empty, B reach index 4 with a count of 2, so the
            // violation names the slot at index 3; X, empty, A, empty, B triggers in the same way.
            if (countArticlesInOneSlot > 0 && emptySlotCount > 1)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Parent = device, Object = emptySlot, Rule = this
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }

            if (countArticlesInOneSlot == 0)
            {
                ++emptySlotCount;
                emptySlot = slots[i];
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
