/*
 * Creates the default rack for an S7-1500 drive controller device and fills it with slots,
 * returning that rack. CreateRackAndSlots chains the two steps: first a rack that is not ordered
 * and has a proposed quantity of zero, then slot types looked up by its Mlfb, the device type
 * "S7_1500_Drive_Controller" and its rack type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500DriveController;

public static class S71500DriveControllerHelper
{
  public static Rack CreateRackAndSlots(Device device, ISolutionGraph solutionGraph, IProductService productService)
    => CreateSlots(productService, solutionGraph, CreateRack(solutionGraph, device));

  /// <summary>
  /// Create the default rack
  /// </summary>
  private static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
  {
    var rack = solutionGraph.CreateRack(device, "TST_0000030-S7-1500");
    rack.IsOrder = false;
    rack.ProposedOrderQuantity = 0;
    return rack;
  }

  /// <summary>
  /// Gets the slot types with the highest priority from the database and creates initial slots.
  /// </summary>
  private static Rack CreateSlots(IProductService productService, ISolutionGraph solutionGraph, Rack rack)
  {
    // Slot types are sorted by SlotPositionInRack so they are added in rack order. If none come
    // back, the rack stays empty.
    var slots = productService.GetSlotTypes(
                                rack.Mlfb,
                                "S7_1500_Drive_Controller",
                                rack.RackType)
                              .OrderBy(slot => slot.SlotPositionInRack)
                              .Select(SolutionFactory.CreateSlot);

    // The Select is deferred, so each slot is created just before it is added to the rack.
    foreach (var slot in slots)
    {
      rack.Add(slot, solutionGraph);
    }

    return rack;
  }
}
