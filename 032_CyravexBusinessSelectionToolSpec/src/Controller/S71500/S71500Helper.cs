using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500;

/// <summary>
/// Default rack and initial slot creation for the S7-1500 family, plus small lookups used when
/// configuring it.
/// </summary>
public static class S71500Helper
{
  public const int CpuSlotPosition = 2;

  public static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
  {
    var rack = solutionGraph.CreateRack(device, "6ES7590-1AB60-0AA0");
    rack.ProposedOrderQuantity = 1;
    rack.IsOrder = true;
    // The third argument is passed as true here, while other families use AddProperty instead.
    rack.SetProperty("RackLength", "Auto", true);
    return rack;
  }

  /// <summary>
  /// Gets the slot types with the highest priority from the database and creates initial slots.
  /// </summary>
  /// <param name="productService">The database service to access the selection tool database.</param>
  /// <param name="solutionGraph">The solution graph to append slots to.</param>
  /// <param name="rack">The rack to append the slots to.</param>
  public static void CreateSlots(IProductService productService, ISolutionGraph solutionGraph, Rack rack)
  {
    // Slots are added in ascending rack position so the rack receives them in physical order.
    var slots = productService.GetSlotTypes(rack.Mlfb, "S7_1500", rack.RackType)
                              .OrderBy(slot => slot.SlotPositionInRack)
                              .Select(SolutionFactory.CreateSlot);

    foreach (var slot in slots)
    {
      rack.Add(slot, solutionGraph);
    }
  }

  public static bool IsPowerModule(IProductService productService, string mlfb)
  {
    // An empty article number is rejected just like a null one, and both raise
    // ArgumentNullException.
    if (string.IsNullOrEmpty(mlfb))
    {
      throw new System.ArgumentNullException(nameof(mlfb));
    }

    return productService.IsMemberOfArticleGroup(mlfb, "Powermodule");
  }

  public static bool HasHighAvailabilityAndRedundancy(Device device)
    => device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
}
