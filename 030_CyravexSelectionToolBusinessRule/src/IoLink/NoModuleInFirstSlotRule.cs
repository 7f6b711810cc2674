/*
 * Raises an error for each unplugged rack of an IoLink device whose lowest occupied slot is not at
 * position 0. The violation names that slot, and the device and its graph are retracted each time
 * one is found.
 */
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.IoLink;

public class NoModuleInFirstSlotRule : BaseDeviceRule
{
    public NoModuleInFirstSlotRule()
    {
        RuleType = "Error";
    }

    private void AddConstraintViolationForSlot(Device device, Slot slot)
    {
        object[] objects = new object[] { slot.Name };
        RuleConstraintViolation constraintViolation = new RuleConstraintViolation()
        {
            Object = device,
            Rule = this,
            InvolvedObjects = objects
        };
        ConstraintViolations.Add(constraintViolation);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
        foreach (Rack rack in racks)
        {
            // Sorting by position makes First the lowest occupied slot. A rack with no modules is
            // skipped rather than ending the loop.
            var slots = rack.GetSlots(deviceGraph).Where(slot => slot.HasModule(deviceGraph)).OrderBy(slot => slot.SlotPositionInRack).ToList();

            if (slots.Any() && slots.First().SlotPositionInRack != 0)
            {
                AddConstraintViolationForSlot(device, slots.First());
                // Retraction runs once per failing rack, so a device with two such racks is
                // retracted twice.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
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
