/*
 * Decides whether a module may sit in a slot, based on the module's article groups, the slot's
 * name and its position in the rack, and the device's "Redundancy" property.
 * HasModuleRightSlotPosition checks the slot a module is already plugged into, and the public
 * CanBePlugged checks a candidate slot. Both defer to the private CanBePlugged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// Helper class for managing slot placement.
/// </summary>
internal class SlotPlacementHelper
{
    private readonly IProductService _productService;

    public SlotPlacementHelper(IProductService productService)
    {
        _productService = productService;
    }

    public bool HasModuleRightSlotPosition(Module module, out Slot? moduleSlot, ISolutionGraph? deviceGraph)
    {
        // A missing module or graph yields false with a null slot instead of throwing.
        if (null == module || null == deviceGraph)
        {
            moduleSlot = null;
            return false;
        }

        IEnumerable<string> articleGroups = _productService.GetArticleGroupNames(module.Mlfb);
        moduleSlot = module.GetSlotIncoming(deviceGraph);

        return CanBePlugged(moduleSlot, articleGroups, deviceGraph);
    }

    /// <summary>
    /// The rules are tried in order and the first matching group decides, so a power supply is
    /// judged only by its slot name. moduleSlot and its rack must exist, since they are
    /// dereferenced without checks. Example: with redundancy, a CPU at position 2 passes, while a
    /// plain module there fails.
    /// </summary>
    private static bool CanBePlugged(Slot? moduleSlot, IEnumerable<string> moduleArticleGroups,
        ISolutionGraph deviceGraph)
    {
        List<string> articleGroups = moduleArticleGroups.ToList();
        if (articleGroups.Contains("PowerSupply"))
        {
            // Power supply can only be plugged into slot 100
            return moduleSlot!.Name == 100.ToString();
        }

        Rack? rack = moduleSlot!.GetRack(deviceGraph);
        bool hasRedundancy = rack!.GetDevice(deviceGraph).GetProperty("Redundancy").IsTruthy();

        if (articleGroups.Contains("Cpu") || articleGroups.Contains("Interfacemodule"))
        {
            //  CPU and Interface modules either can be plugged in slot 1 or 2 if redundancy is selected
            return moduleSlot.SlotPositionInRack == 1 || (hasRedundancy && moduleSlot.SlotPositionInRack == 2);
        }

        if (articleGroups.Contains("ET200ALModule"))
        {
            return rack.Mlfb == "TST_0000014-ET-200-AL";
        }

        // Modules can be plugged in any slot besides 1, 100 (power supply) and 2 if redundancy is selected
        return moduleSlot!.Name != 100.ToString() &&
               moduleSlot.SlotPositionInRack != 1 &&
               (!hasRedundancy || moduleSlot.SlotPositionInRack != 2);
    }

    public bool CanBePlugged(Slot slot, Module module, ISolutionGraph graph)
    {
        IEnumerable<string> articleGroups = _productService.GetArticleGroupNames(module.Mlfb); 
        return CanBePlugged(slot, articleGroups, graph);
    }
}
