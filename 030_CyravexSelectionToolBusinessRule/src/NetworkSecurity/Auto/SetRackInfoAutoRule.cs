/*
 * Fills in rack type and slots for network security devices once NotExistsRackAutoRule has passed.
 * For each device it walks the unplugged racks, types any untyped rack, adds slots from product
 * data to any rack that has none, then replaces the device subgraph in the global solution graph;
 * Then records its own passed fact.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto;

public class SetRackInfoAutoRule : BaseDeviceAutoRule
{
    public SetRackInfoAutoRule()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// Central only when no rack in the list is already Central, otherwise Extension. Because the
    /// loop assigns types in place on the same list, two untyped racks get Central and then
    /// Extension.
    /// </summary>
    private static string GetRackType(IEnumerable<Rack> racks)
    {
        bool isCentral = !racks.Any(ra => ra.RackType == "Central");

        return isCentral ? "Central" : "Extension";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        ISolutionGraph solution = FactLocator.ResolveGlobal<ISolutionGraph>();
        Device device = GetDevice(deviceGraph);
        List<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
        if (racks.Count < 1)
        {
            return;
        }

        foreach (Rack rack in racks)
        {
            if (string.IsNullOrEmpty(rack.RackType))
            {
                rack.RackType = GetRackType(racks);
            }

            if (rack.GetSlots(deviceGraph).Any())
            {
                continue;
            }

            SetSlots(solution, device, rack);
        }

        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solution, FactLocator);
    }

    /// <summary>
    /// Slots are created in ascending SlotPositionInRack order, so slot types at positions 3, 1 and
    /// 2 are added as 1, 2, 3; the graph passed in is the global solution graph.
    /// </summary>
    private void SetSlots(ISolutionGraph deviceGraph, Device device, Rack rack)
    {
        IOrderedEnumerable<SlotType> slotTypes =
            ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType)
                .OrderBy(item => item.SlotPositionInRack);

        IEnumerable<Slot> slots = slotTypes.Select(SolutionFactory.CreateSlot);

        foreach (Slot slot in slots)
        {
            rack.Add(slot, deviceGraph);
        }
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        if (!FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).Any())
        {
            return false;
        }

        return IterateDevices(d => "NetworkSecurity" == d.DeviceTypeId);
    }
}
