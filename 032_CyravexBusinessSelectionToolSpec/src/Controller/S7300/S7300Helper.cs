/*
 * Builds racks for a device in the solution graph and adds ordered slots to a rack. CreateRacks is
 * lazy, so no rack is created until the caller enumerates it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
namespace Cyravex.Business.SelectionTool.Specific.Controller.S7300;
public static class S7300Helper
{
	public static IEnumerable<Rack> CreateRacks(ISolutionGraph solutionGraph, Device device, int rackCount = 1)
	{
		for (int rackNumber = 0; rackNumber < rackCount; rackNumber++)
		{
			// Checked for each rack as enumeration proceeds. If the device already has any
			// unplugged rack, the new rack becomes an Extension; otherwise it is Central.
			bool pluggedIn = device.GetArticlesUnplugged<Rack>(solutionGraph).Any();
			Rack rack = solutionGraph.CreateRack(device, "6ES7390-1AB60-0AA0");
			rack.ProposedOrderQuantity = 1;
			rack.AddProperty("RackLength", "Auto");
			rack.RackType = (pluggedIn ? "Extension" : "Central");
			yield return rack;
		}
	}

	public static void CreateSlots(IProductService productService, ISolutionGraph solutionGraph, Rack rack)
	{
		// Slot types are always looked up for the Central rack type here, then added in ascending
		// rack position.
		foreach (SlotType item in from item in productService.GetSlotTypes(rack.Mlfb, "S7_300", "Central")
			orderby item.SlotPositionInRack
			select item)
		{
			Slot articleNew = SolutionFactory.CreateSlot(item);
			rack.Add(articleNew, solutionGraph);
		}
	}
}
