/*
 * Makes sure each S7-300 device has a rack with slots. Existing racks without slots receive slots
 * built from the product data's Central slot types. A device with no rack at all is recorded as a
 * when-result. Then() gives such a device a Central rack named Rack_1 with RackLength "Auto",
 * which MustChangedRackLengthAutoRule later sizes. Then() also inserts a RackExistsFact in
 * addition to its passed fact.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    public NotExistsRackAutoRule()
    {
        RuleType = "Auto";
    }

    private bool CreateSlots(ISolutionGraph solutionGraph, string deviceTypeId, Rack rack)
    {
        // Slot types are always requested for the Central rack type, whatever the rack's own
        // RackType. Ordering by SlotPositionInRack adds the slots in position order.
        var orderedSlotTypes = ProductService.GetSlotTypes(rack.Mlfb, deviceTypeId, "Central").OrderBy(item => item.SlotPositionInRack);

        var returnValue = false;

        foreach (var slotType in orderedSlotTypes)
        {
            var slot = SolutionFactory.CreateSlot(slotType);
            rack.Add(slot, solutionGraph);
            // True once at least one slot was added. An empty slot type list returns false, so the
            // caller skips the rebuild.
            returnValue = true;
        }

        return returnValue;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var racks = deviceGraph.GetRacks(device).ToList();
        var createdSlots = false;

        foreach (var rack in racks)
        {
            if (!rack.GetSlots(deviceGraph, false).Any())
            {
                if (CreateSlots(SolutionGraph, device.DeviceTypeId, rack))
                {
                    createdSlots = true;
                }
            }
        }

        if (createdSlots)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }

        if (!racks.Any())
        {
            // Creating the rack is left to Then(), so this rule only fires for devices that have
            // no rack.
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }
    }

    public override void Then()
    {
        base.Then();

        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(deviceGraph);
            var rack = SolutionGraph.CreateRack(device, "6ES7390-1AB60-0AA0");
            rack.Name = "Rack_1";
            rack.RackType = "Central";
            rack.AddProperty("RackLength", "Auto");

            // The new rack gets its slots in the same way as existing slotless racks.
            CreateSlots(SolutionGraph, device.DeviceTypeId, rack);

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }

        FactLocator.Insert(new RackExistsFact(), this);

        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "S7_300" == d.DeviceTypeId);
    }
}
