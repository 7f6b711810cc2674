/*
 * Builds racks for a device, adds slots that match each rack's type, and repairs racks whose
 * proposed order quantity is zero. FixRacksProposedOrderQuantity sets one such rack per Mlfb to a
 * quantity of one. Through FixRackOrderDelta, it also decrements that rack's order delta.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
namespace Cyravex.Business.SelectionTool.Specific.Controller.S7400;
public static class S7400Helper
{
	public static IEnumerable<Rack> CreateRacks(ISolutionGraph solutionGraph, Device device, int rackCount = 1, bool highAvailability = false)
	{
		for (int rackNumber = 0; rackNumber < rackCount; rackNumber++)
		{
			bool pluggedIn = device.GetArticlesUnplugged<Rack>(solutionGraph).Any();
			Rack rack = solutionGraph.CreateRack(device, "6ES7400-1TA01-0AA0");
			rack.ProposedOrderQuantity = 1;
			rack.AddProperty("RackLength", "Auto");
			rack.RackType = (pluggedIn ? "Extension" : "Central");
			yield return rack;
		}
	}

	public static void CreateSlots(IProductService productService, ISolutionGraph solutionGraph, Rack rack)
	{
		// Relies on RackType being set before this call, as CreateRacks does, because slot types
		// are queried separately for Central and Extension racks.
		string rackType = rack.RackType;
		foreach (SlotType item in from item in productService.GetSlotTypes(rack.Mlfb, "S7_400", rackType)
			orderby item.SlotPositionInRack
			select item)
		{
			Slot articleNew = SolutionFactory.CreateSlot(item);
			rack.Add(articleNew, solutionGraph);
		}
	}

	private static void FixRackOrderDelta(ISolutionGraph solutionGraph, Device device, Rack rack)
	{
		// Matches by UId. It searches the device's order-only articles first, then falls back to
		// the OrderCountChanges container. If neither has a match, nothing changes.
		OrderDelta orderDelta = device.GetArticlesAllWithOrderOnly<OrderDelta>(solutionGraph, true).FirstOrDefault((OrderDelta item) => OrderDeltaHelper.GetUId(item) == OrderDeltaHelper.GetUId(rack));
		if (orderDelta == null)
		{
			ArticleContainer articleContainer = solutionGraph.GetArticleContainer("OrderCountChanges");
			if (articleContainer != null)
			{
				orderDelta = ArticleContainerHelper.GetOrderDeltas(solutionGraph, articleContainer).FirstOrDefault((OrderDelta delta) => OrderDeltaHelper.GetUId(delta) == OrderDeltaHelper.GetUId(rack));
			}
		}
		if (!(orderDelta == null))
		{
			orderDelta.Number--;
		}
	}

	public static void FixRacksProposedOrderQuantity(ISolutionGraph solutionGraph, Device device)
	{
		foreach (IGrouping<string, Rack> group in from rack in device.GetArticlesAll<Rack>(solutionGraph)
			group rack by rack.Mlfb)
		{
			// Only the first zero-quantity rack in each Mlfb group is fixed. For example, with
			// quantities 0, 0 and 1, the second rack stays at 0 and one delta is decremented once.
			Rack rack2 = group.FirstOrDefault((Rack rack) => rack.ProposedOrderQuantity == 0);
			if (!(rack2 == null))
			{
				FixRackOrderDelta(solutionGraph, device, rack2);
				rack2.ProposedOrderQuantity = 1;
			}
		}
	}
}
