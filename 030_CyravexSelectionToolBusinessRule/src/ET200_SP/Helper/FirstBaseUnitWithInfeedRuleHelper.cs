/*
 * Finds the article that stands first after a device's interface module, skipping special slots,
 * when that article is a base unit without its own infeed or a valve terminal. It first finds the
 * first interface module across the device's racks and then takes the next position in the same
 * rack. From there it walks successor slots past any module that the article-group checks mark for
 * skipping. The device is kept in a field that HasFirstLoadGroupInfeed sets, so the
 * interface-module search depends on that call assigning it first.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

internal sealed class FirstBaseUnitWithInfeedRuleHelper
{
    private readonly IProductService _productService;
    /// <summary>
    /// Shared between calls: each HasFirstLoadGroupInfeed call overwrites it, and
    /// GetInterfaceModuleInfos reads it.
    /// </summary>
    private Device _device;

    public FirstBaseUnitWithInfeedRuleHelper(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Returns true when the slot holding this module should be skipped. A null module returns
    /// false, which ends the skipping. Examples: an EnergyMeter is skipped unless it sits on a U0
    /// base unit. A charging module is skipped only on B1. A 230V module on F0 is skipped. A 230V
    /// relay output is skipped only on B1. Any other 230V module is skipped.
    /// </summary>
    private bool CheckSpecialBusinessContext(Module? successorModule, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (successorModule is null || productService is null)
            return false;

        var articleGroups = productService.GetArticleGroupNames(successorModule.Mlfb).ToList();
        if (articleGroups.Contains("BA-Send"))
            return true;

        if (articleGroups.Contains("EnergyMeter"))
            return !HasBaseUnit(successorModule, "U0", solutionGraph);

        if (articleGroups.Contains("TechnologyModulePulse"))
            return true;

        if (articleGroups.Contains("TechnologyModuleStepDrive"))
            return true;

        if (articleGroups.Contains("TechnologyModuleCharging"))
            return HasBaseUnit(successorModule, "B1", solutionGraph);

        // Modules outside every listed group and outside the 230V group are never skipped.
        if (!articleGroups.Contains("SupportsVoltageUpTo230V"))
            return false;

        if (HasBaseUnit(successorModule, "F0", solutionGraph))
            return true;

        return !articleGroups.Contains("DigitalOutputRelay") || HasBaseUnit(successorModule, "B1", solutionGraph);
    }

    /// <summary>
    /// Matches the BuType property of the module's accessories. A missing property gives null,
    /// which never equals the type, so the result is false.
    /// </summary>
    private bool HasBaseUnit(Module module, string baseUnitType, ISolutionGraph solutionGraph)
    {
        return module.GetAccessories(solutionGraph).Any(accessory =>
            _productService.GetArticlePropertyValue(accessory.Mlfb, "BuType")?.AsString(default, false) == baseUnitType);
    }

    /// <summary>
    /// Searches rack by rack, slot by slot and article by article, and the first interface module
    /// wins. All outputs stay null when none is found.
    /// </summary>
    private void GetInterfaceModuleInfos(ISolutionGraph deviceGraph, out Article? interfaceModule,
        out Slot? interfaceModuleSlot, out Rack? interfaceModuleRack)
    {
        interfaceModule = null;
        interfaceModuleSlot = null;
        interfaceModuleRack = null;

        foreach (var rack in deviceGraph.GetRacks(_device))
        {
            foreach (var slot in deviceGraph.GetSlots(rack))
            {
                foreach (var article in slot.GetArticlesAll(deviceGraph))
                {
                    if (!_productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"))
                        continue;

                    interfaceModule = article;
                    interfaceModuleSlot = slot;
                    interfaceModuleRack = rack;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Rechecks the given slot first and then follows successor slots until one is not skipped. It
    /// returns null when the chain ends. An empty slot is returned as is, because a null module is
    /// never skipped.
    /// </summary>
    private Slot? GetNextSlotWithoutSpecialBusinessContextRecursive(ISolutionGraph deviceGraph, Slot? slot)
    {
        ArgumentNullException.ThrowIfNull(deviceGraph);

        if (slot is null)
            return null;

        var module = slot.PluggedModule(deviceGraph);
        if (CheckSpecialBusinessContext(module, deviceGraph, _productService))
            return GetNextSlotWithoutSpecialBusinessContextRecursive(deviceGraph, slot.GetSuccessorSlot(deviceGraph));

        return slot;
    }

    public Article? HasFirstLoadGroupInfeed(ISolutionGraph deviceGraph, Device device)
    {
        _device = device;

        GetInterfaceModuleInfos(deviceGraph, out var interfaceModule, out var interfaceModuleSlot, out var interfaceModuleRack);

        if (interfaceModule is null)
            return null;

        if (string.IsNullOrEmpty(interfaceModule.Mlfb))
            return null;

        var rack = deviceGraph.GetRack(interfaceModuleSlot);
        // The slot after the interface module is found by position in the same rack. For example,
        // an interface module at position 1 leads to position 2.
        var nextSlotPosition = interfaceModuleSlot.SlotPositionInRack + 1;
        var nextSlot = deviceGraph.GetSlot(rack, nextSlotPosition);

        var nextModule = nextSlot.PluggedModule(deviceGraph);
        if (nextModule is not null)
        {
            if (CheckSpecialBusinessContext(nextModule, deviceGraph, _productService))
            {
                nextSlot = GetNextSlotWithoutSpecialBusinessContextRecursive(deviceGraph, nextSlot);
                if (nextSlot is null)
                    return null;
            }
        }

        var modulesOnThirdSlot = nextSlot.GetArticlesAll(deviceGraph);

        foreach (var module in modulesOnThirdSlot)
        {
            // A base unit qualifies when its infeed property equals "Ohne" and its BuType is not
            // B1. A valve terminal always qualifies. The first match in article order is returned.
            if ((IsBaseUnit(module) && !HasInfeed(module) && !IsB1BaseUnit(module)) || IsValveTerminal(module))
                return module;
        }

        return null;
    }

    private bool IsValveTerminal(Article article)
    {
        return _productService.IsMemberOfArticleGroup(article.Mlfb, "ValveTerminal");
    }

    private bool IsB1BaseUnit(Article article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "BuType").ToString() == "B1";
    }

    private bool HasInfeed(Article article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "Einspeisung")
            .AsString(default, false) != "Ohne";
    }

    private bool IsBaseUnit(Article article)
    {
        return _productService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit");
    }
}
