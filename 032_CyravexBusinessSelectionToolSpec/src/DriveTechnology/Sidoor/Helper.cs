/*
 * Builds a device's default rack and slots. A rack with a fixed article number is created,
 * attached to the device in the solution graph and kept out of the order. The product service is
 * then asked for that rack's "Sidoor" slot types, and one slot per type is attached in position
 * order. CreateRack has to run before CreateSlots, because the slot types are looked up by the
 * rack's Mlfb.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.DriveTechnology.Sidoor;

public static class Helper
{
    public static void CreateDefaultRackAndSlots(Model.Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        Rack rack = CreateRack("TST_0000032-SIDOOR", device, solutionGraph);
        CreateSlots(rack, solutionGraph, productService);
    }

    public static Rack CreateRack(string rackMlfb, Model.Device device, ISolutionGraph solutionGraph)
    {
        Rack rack = SolutionFactory.CreateRack(rackMlfb);
        device.Add(rack, solutionGraph);
        // Setting ProposedOrderQuantity to 0, because by default it is 1 and Sidoor racks can only be ordered as a whole.
        rack.ProposedOrderQuantity = 0;
        // Marks the rack itself as not ordered, in line with the zero proposed quantity above.
        rack.IsOrder = false;
        return rack;
    }

    public static IEnumerable<Slot> CreateSlots(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Sorting by SlotPositionInRack makes the slots attach in ascending position, whatever
        // order the product service returns.
        var slots = productService.GetSlotTypes(rack.Mlfb, "Sidoor").OrderBy(item => item.SlotPositionInRack);

        List<Slot> result = new();
        // Each slot is attached inside this loop, so all slots are in the graph before the list is
        // returned.
        foreach (Slot slot in slots.Select(SolutionFactory.CreateSlot))
        {
            rack.Add(slot, solutionGraph);
            result.Add(slot);
        }

        return result;
    }
}
