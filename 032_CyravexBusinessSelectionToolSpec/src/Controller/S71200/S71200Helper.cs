/*
 * Creates a rack under a device and fills it with slots whose types come from the product service.
 * CreateSlots takes a rack such as the one CreateRack returns. It looks up slot types by that
 * rack's Mlfb and the given device type id, and returns only the slots it created.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71200;

public static class S71200Helper
{

  public static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
  {
    var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
    rack.ProposedOrderQuantity = 0;
    rack.AddProperty("RackLength", "Auto");
    return rack;
  }

  /// <param name="productService">Database Service for Accessing DB</param>
  /// <param name="solutionGraph">Solutiongraph</param>
  /// <param name="rack">Rack to append slots to</param>
  /// <returns>Returns new slots created for central rack</returns>
  public static IEnumerable<Slot> CreateSlots(IProductService productService, ISolutionGraph solutionGraph, Rack rack, string deviceTypeId)
  {
    // A null rack type is passed. Sorting by SlotPositionInRack adds the slots in rack order.
    var slotTypes = productService.GetSlotTypes(rack.Mlfb, deviceTypeId, null).OrderBy(item => item.SlotPositionInRack);
    var slots = new List<Slot>();
    // Each slot is added to the rack and collected. If no slot types come back, the returned list
    // is empty.
    foreach (var slotType in slotTypes.Select(SolutionFactory.CreateSlot))
    {
      rack.Add(slotType, solutionGraph);
      slots.Add(slotType);
    }

    return slots;
  }
}
