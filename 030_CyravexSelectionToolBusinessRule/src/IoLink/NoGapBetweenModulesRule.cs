/*
 * Warns when the occupied slots of any rack of an IoLink device leave an empty position below the
 * highest occupied one. It stops at the first rack with a gap and raises one warning, whose object
 * is the slot at the lowest gap position. Nothing is retracted.
 */
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.IoLink;

public class NoGapBetweenModulesRule : BaseDeviceRule
{
    public NoGapBetweenModulesRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var racks = deviceGraph.GetRacks(device);

        foreach (var rack in racks)
        {
            var slots = rack.GetSlots(deviceGraph).Where(slot => slot.HasModule(deviceGraph)).OrderBy(slot => slot.SlotPositionInRack).ToList();

            if (slots.Any())
            {
                var slotPositions = slots.Select(slot => slot.SlotPositionInRack).ToList();
                // Positions from 0 to one below the highest occupied one are tested. For example,
                // modules at 0, 1 and 4 give Range(0, 4) = 0..3; removing 0 and 1 leaves gaps 2
                // and 3, so the warning points at slot 2.
                var gapSlotPositions = Enumerable.Range(0, slotPositions.Max()).Except(slotPositions).ToList();

                if (gapSlotPositions.Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Parent = device,
                        Object = rack.GetSlots(deviceGraph).FirstOrDefault(slot => slot.SlotPositionInRack == gapSlotPositions.First()),
                        Rule = this
                    });

                    return;
                }
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "IoLink" == d.DeviceTypeId);
    }
}
