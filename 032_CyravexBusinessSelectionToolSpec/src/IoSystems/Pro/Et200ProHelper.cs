/*
 * Creates the rack for a device of this IO system and fills it with named slots, and answers
 * catalog questions about modules. The rack gets a fixed article number, an order quantity of one
 * and an automatic rack length. CreateRackAndSlots calls CreateRack and then asks the solution
 * graph for one slot per name from CreateSlotNames. The group checks and the firmware suffix
 * lookup read article data from the product service, and the suffix lookup also needs the module's
 * accessories from the solution graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;

public static class Et200ProHelper
{
    public const int ImCpuSlotPosition     = 1;
    /// <summary>
    /// Slot count used by CreateRackAndSlots and as the default of CreateSlotNames; 18 gives the
    /// names PS, 00, then 02 through 17.
    /// </summary>
    public const int DefaultSlotQuantity = 18;

    public static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
    {
        var rack = solutionGraph.CreateRack(device, "6ES7194-4GA00-0AA0");
        rack.ProposedOrderQuantity = 1;
        rack.AddProperty("RackLength", "Auto");

        return rack;
    }

    public static Rack CreateRackAndSlots(
        Device device,
        ISolutionGraph solutionGraph)
    {
      Rack rack      = CreateRack(solutionGraph, device);
      var slotNames = CreateSlotNames(DefaultSlotQuantity);
      solutionGraph.CreateSlots(rack, slotNames);

      return rack;
    }


    /// <summary>
    /// Yields nothing for zero; otherwise PS and 00 come first, then two-digit numbers from 02 up
    /// to quantity minus one. For a quantity of 2 or more the count equals the quantity, so 4 gives
    /// PS, 00, 02, 03, while 1 or a negative value still yields the two fixed names.
    /// </summary>
    public static IEnumerable<string> CreateSlotNames(int quantity = DefaultSlotQuantity)
    {
      if( quantity == 0 )
            yield break;

        yield return "PS";
        yield return "00";

      for(int i = 2; i < quantity; i++)
      {
        yield return $"{i:d2}";        
      }
    }

    public static bool IsImWitchCpu(IProductService productService, string? mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ImWithCpu");
    }

    public static bool IsPowerSupply(IProductService productService, string? mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "PowerSupply");
    }

    /// <summary>
    /// Returns null unless the module's NetworkInterfaceType is Profinet and its first accessory
    /// has a non-empty CableMedium; otherwise the result is that medium behind a slash, so a medium
    /// X gives /X.
    /// </summary>
    public static string? GetFirmwareVersionForProfinetIm(Module module, IProductService productService, ISolutionGraph solutionGraph)
    {
        var interfaceType = productService.GetArticlePropertyValue(module.Mlfb, "NetworkInterfaceType").AsString();
        if ("Profinet" != interfaceType)
            return null;

        var accessory = solutionGraph.GetAccessories(module).FirstOrDefault();
        if ( accessory == null)
            return null;

        var cableMedium = productService.GetArticlePropertyValue(accessory.Mlfb, "CableMedium").AsString();
        return !string.IsNullOrEmpty(cableMedium) ? "/" + cableMedium : null;
    }
}
