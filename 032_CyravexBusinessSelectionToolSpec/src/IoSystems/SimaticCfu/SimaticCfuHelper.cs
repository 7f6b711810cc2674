/*
 * Creates the rack for a SIMATIC_CFU device and gives it a single slot named 0.
 * CreateConcreteRacksAndSlots uses a fixed rack article. The overload taking the product service
 * picks the catalog's type R article with the lowest LengthUsable value and does nothing when
 * there is none. Both then create the rack and call CreateSlots.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.SimaticCfu;

public static class SimaticCfuHelper
{
    public static void CreateConcreteRacksAndSlots(Device device, ISolutionGraph solutionGraph)
    {
       CreateRackAndSlots(solutionGraph, device, "6ES5710-8MA11"); 
    }

    public static void CreateRackAndSlots(IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        var mlfb = GetRackMlfb(productService);
        if (mlfb is null)
            return;

        CreateRackAndSlots(solutionGraph, device, mlfb);
    }

    private static void CreateRackAndSlots(ISolutionGraph solutionGraph, Device device, string mlfb)
    {
        var rack = solutionGraph.CreateRack(device, mlfb);
        CreateSlots(solutionGraph, rack);
    }

    /// <summary>
    /// Guards against adding slots twice: a rack that already has slots is left unchanged and false
    /// returned; otherwise Range(0, 1) yields the single name 0 and the result tells whether the
    /// graph created any slot.
    /// </summary>
    public static bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        if (rack.GetSlots(solutionGraph).Any())
            return false;
      
        var slotNames = Enumerable.Range(0, 1)
                                  .Select(n => n.ToString(CultureInfo.InvariantCulture));
      
        var slots    = solutionGraph.CreateSlots(rack, slotNames).ToList();
        var anyAdded = slots.Any();
        return anyAdded;
    }

    private static ValueWithUnit? GetLength(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "LengthUsable");
    }

    /// <summary>
    /// Considers only articles of type R for the device type, sorts them by LengthUsable in
    /// ascending order and takes the first, or null when the catalog lists none.
    /// </summary>
    private static string? GetRackMlfb(IProductService productService)
    {
        return productService.GetArticlesForDeviceType("SIMATIC_CFU", false, EditionsFilterMode.Use)
                             .Where(a => productService.GetArticleType(a) == "R")
                             .OrderBy(mlfb => GetLength(productService, mlfb))
                             .FirstOrDefault();
    }
}
