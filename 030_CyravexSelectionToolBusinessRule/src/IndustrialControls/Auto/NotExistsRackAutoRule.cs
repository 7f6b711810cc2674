/*
 * Makes sure Simocode, CMS and MS_M200D devices have racks with slots. OnDeviceSelected fills
 * slotless racks through CreateSlots and records devices that have no rack at all. Then creates a
 * rack for each recorded device, gives it slots and replaces the device subgraph in the global
 * solution graph. Finally it inserts a passed fact for the completion rule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Specific;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    public NotExistsRackAutoRule()
	    : base()
	{
        RuleType = "Auto";
    }

    /// <summary>
    /// Device types that get the 6ES5710-8MA11 central rack in Then; SimocodeMCP and MS_M200D are
    /// not listed and get a generic Rack instead. A new list is built on every access.
    /// </summary>
    private static List<string> IndustrialControlsDeviceTypes =>
        new List<string>
        {
            "SimocodeProS",
            "SimocodeProV",
            "CMS1000",
            "CMS2000",
        };

    /// <summary>
    /// Returns true on every path, because if no slot type produced a slot, one slot with an empty
    /// type is added.
    /// </summary>
    private bool CreateSlots(ISolutionGraph solutionGraph, string deviceTypeId, Rack rack)
    {
        bool slotCreated = false;
        if (rack.Mlfb != "Rack")
        {
            if (!(new List<string>
                {
                        "CMS1000",
                        "CMS2000",
                })
                .Contains(deviceTypeId))
            {
                // Slots are created in SlotPositionInRack order, so slot types at positions 3, 1
                // and 2 are added as 1, 2, 3.
                foreach (var slotType in ProductService
                    .GetSlotTypes(rack.Mlfb, deviceTypeId, rack.RackType)
                    .OrderBy((item) => item.SlotPositionInRack))
                {
                    var slot = SolutionFactory.CreateSlot(slotType);
                    rack.Add(slot, solutionGraph);
                    slotCreated = true;
                }
            }
        }

        // Covers the generic Rack, CMS1000 and CMS2000 devices, and racks whose lookup returns no
        // slot types; each of them ends up with exactly one blank slot.
        if (!slotCreated)
        {
            var slot = SolutionFactory.CreateSlot("");
                rack.Add(slot, solutionGraph);
            slotCreated = true;
        }

        return slotCreated;
    }

    protected override void OnDeviceSelected(ISolutionGraph? deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var racks = deviceGraph.GetRacks(device).ToList();
        var slotCreated = false;
        foreach (var rack in racks)
        {
            if (!rack.GetSlots(deviceGraph).Any())
            {
                // The device type passed for slot lookup is the device's own type.
                if (CreateSlots(SolutionGraph, device.DeviceTypeId, rack))
                {
                    slotCreated = true;
                }
            }
        }

        // The subgraph is replaced once per device, after all of its racks have been filled.
        if (slotCreated)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }

        // A device with no racks is only recorded here; its rack is created later in Then.
        if (!racks.Any())
        {
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }
    }

    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var whenResult in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(whenResult);
            Rack rack;
            // For example, a CMS1000 device gets the central rack, yet CreateSlots still gives it
            // just one blank slot, because CMS types skip the slot-type lookup.
            if (IndustrialControlsDeviceTypes.Contains(device.DeviceTypeId))
            {
                rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
                rack.ProposedOrderQuantity = 0;
                rack.RackType = "Central";
            }
            else
            {
                rack = solutionGraph.CreateRack(device, "Rack");
                rack.ProposedOrderQuantity = 0;
                rack.RackType = null;
            }

            if (CreateSlots(solutionGraph, device.DeviceTypeId, rack))
            {
                RuleHelper.ReplaceDeviceSubGraph(whenResult, device, this, solutionGraph, FactLocator);
            }
        }

        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(new Func<Device, bool>(d =>
            d.DeviceTypeId == "SimocodeProV" || d.DeviceTypeId == "SimocodeProS" || d.DeviceTypeId == "SimocodeMCP" || d.DeviceTypeId == "CMS1000" || d.DeviceTypeId == "CMS2000" || d.DeviceTypeId == "MS_M200D"));
    }
}
