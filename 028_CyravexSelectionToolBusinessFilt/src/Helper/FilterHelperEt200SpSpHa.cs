/*
 * Catalog rules for ET 200SP slots around Ex modules. Each check looks up article group membership
 * through the product service and the module plugged in the slot to the left. When the placement
 * is not allowed, it disables the catalog item with a message key through CatalogFilterHelper. The
 * bool-returning checks report true only when they disabled the item, so callers can tell whether
 * a rule fired.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Filters.Catalog;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.ExGroup;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.Helper;

internal static class FilterHelperEt200SpSpHa
{
    /// Check if cover module is compatible (E / B / EC) 
    /// with ex load group (cover module for and after Ex Load Group) if the module is not an ex module!
    internal static bool CheckNonExModuleCatalogItem(CatalogItem catalogItem, Slot slot, IProductService productService, ISolutionGraph solutionGraph)
    {
        // Ex modules and non-article items are left untouched here, and the method returns false
        // for them.
        if (catalogItem.IsArticle && !IsExModule(catalogItem.Mlfb, productService))
        {
            if (ExGroupHelper.HasPrecedingExLoadGroup(slot, productService, solutionGraph) && !IsExLoadGroupCompatibleCoverModule(catalogItem, productService))
            {
                // The message key depends on the item: a power module gets
                // OnlyExLoadGroupsAfterExLoadGroup, and any other module gets
                // ExModuleInExLoadGroupsOnly.
                CatalogFilterHelper.DisableCatalogItem(catalogItem, IsPowerModule(catalogItem.Mlfb, productService) ? "CatalogDisabled.ET_200SP.OnlyExLoadGroupsAfterExLoadGroup" : "CatalogDisabled.ET_200SP.ExModuleInExLoadGroupsOnly");
                return true;
            }
        }
        return false;
    }

    /// Check if ex module is plugged after ex power module
    public static void CheckExModuleCatalogItem(CatalogItem catalogItem, Slot slot, IProductService productService, ISolutionGraph solutionGraph)
    {
        // This applies to Ex modules that are not power modules, and it disables the item when the
        // module to the left is not an Ex module. Unlike the other checks, it has no IsArticle
        // guard and does not report whether it disabled anything.
        if (IsModuleExModuleButNoPowerModule(catalogItem, productService) && !IsExModule(PredecessorMlfb(slot, solutionGraph), productService))
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.OnlyAllowedAfterExModule");
        }
    }

    private static bool IsModuleExModuleButNoPowerModule(CatalogItem catalogItem, IProductService productService)
    {
        return IsExModule(catalogItem.Mlfb, productService) && !IsPowerModule(catalogItem.Mlfb, productService);
    }

    private static string PredecessorMlfb(Slot slot, ISolutionGraph solutionGraph)
    {
        var slotAtLeft = slot.GetPredecessorSlot(solutionGraph);
        // Null when there is no slot to the left or no module is plugged in it.
        switch (slotAtLeft)
        {
            case null:
                return null;
            default:
            {
                var predecessor = slotAtLeft.PluggedModule(solutionGraph);
                return predecessor?.Mlfb;
            }
        }
    }

    internal static bool IsExLoadGroupCompatibleCoverModule(CatalogItem catalogItem, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "ExLoadGroupCompatibleCoverModule");
    }

    internal static bool CheckExPowerModuleCatalogItem(CatalogItem catalogItem, Slot slot, IProductService productService, ISolutionGraph solutionGraph)
    {
        // Fires when an Ex power module would directly follow another module that ExGroupHelper
        // judges to be an Ex power module.
        if (catalogItem.IsArticle && IsNewExPowerModuleLoadGroup(slot, productService, solutionGraph) && IsExPowerModule(catalogItem.Mlfb, productService))
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.ExPowerModuleNotAfterExPowerModule");
            return true;
        }
        return false;
    }

    internal static bool CheckCatalogItemsForSmartFilter(CatalogItem catalogItem)
    {
        // Exact, case-sensitive match on the item Id rather than on its MLFB.
        return "OpenSmartFilterCommand" == catalogItem.Id;
    }

    internal static bool IsMotorstarterModule(string mlfb, IProductService productService)
    {
        return CatalogFilterHelper.IsCatalogItemOfGroup(mlfb, "MotorStarter", productService);
    }

    internal static bool IsExModule(string mlfb, IProductService productService)
    {
        return CatalogFilterHelper.IsCatalogItemOfGroup(mlfb, "ExModule", productService);
    }

    private static bool IsExPowerModule(string mlfb, IProductService productService)
    {
        // An Ex power module must belong to both the ExModule and the Powermodule groups.
        return CatalogFilterHelper.IsCatalogItemOfGroup(mlfb, "ExModule", productService) && CatalogFilterHelper.IsCatalogItemOfGroup(mlfb, "Powermodule", productService);
    }
    
    private static bool IsPowerModule(string mlfb, IProductService productService)
    {
        return CatalogFilterHelper.IsCatalogItemOfGroup(mlfb, "Powermodule", productService);
    }

    private static bool IsNewExPowerModuleLoadGroup(Slot slotToInvestigate, IProductService productService, ISolutionGraph solutionGraph)
    {
        var predecessorSlot = solutionGraph.GetPredecessorSlot(slotToInvestigate);
        var predecessorModule = predecessorSlot?.PluggedModule(solutionGraph);
        // An empty or missing left slot never triggers this rule.
        if (predecessorModule == null) return false;
        
        return ExGroupHelper.IsModuleExPowerModule(predecessorModule, productService);
    }
}
