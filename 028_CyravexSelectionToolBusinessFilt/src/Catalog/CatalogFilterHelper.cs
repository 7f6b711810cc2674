using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// The checks that the catalog filters share: where an item sits in the catalog tree, whether a folder still
/// offers an article, whether the slot in front is empty, and the device settings an article must support.
/// </summary>
public static class CatalogFilterHelper
{
    /// <summary>True when the item or one of the folders above it has the given catalog id.</summary>
    public static bool ItemOrAncestorsHaveId(this CatalogItem catalogItem, string id)
    {
        for (ICatalogItem item = catalogItem; item != null; item = (item as CatalogItem)?.ParentCatalogItem)
        {
            if (item.Id == id)
                return true;
        }

        return false;
    }

    /// <summary>Keeps the item in the catalog but greys it out, with the text that says why.</summary>
    public static void DisableCatalogItem(this CatalogItem catalogItem, string textId)
    {
        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = [textId];
    }

    /// <summary>True when some article below the folder passes the given check.</summary>
    public static bool HasCatalogFolderValidChildren(this CatalogItem folder, Device device, ISolutionGraph solutionGraph, Slot slot,
        IProductService productService, Func<CatalogItem, bool> isValidArticle)
    {
        return folder.GetChildren().OfType<CatalogItem>().Any(child => child.IsArticle
            ? isValidArticle(child)
            : child.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService, isValidArticle));
    }

    /// <summary>True when the slot has a slot in front of it and nothing is plugged there.</summary>
    public static bool PredecessorSlotIsEmpty(this Slot slot, ISolutionGraph solutionGraph)
    {
        var predecessor = slot.GetPredecessorSlot(solutionGraph, false);
        return predecessor != null && !predecessor.GetArticlesAll(solutionGraph).Any();
    }

    /// <summary>The article groups of the module plugged in the slot (none for an empty slot).</summary>
    public static IEnumerable<string> GetModuleArticleGroups(Slot slot, ISolutionGraph solutionGraph, IProductService productService)
    {
        var module = slot?.PluggedModule(solutionGraph);
        return module == null ? Enumerable.Empty<string>() : productService.GetArticleGroupNames(module.Mlfb);
    }

    public static bool IsCatalogItemOfGroup(string mlfb, string articleGroup, IProductService productService)
    {
        return !string.IsNullOrEmpty(mlfb) && productService.IsMemberOfArticleGroup(mlfb, articleGroup);
    }

    public static bool IsCatalogItemOfGroups(CatalogItem catalogItem, IEnumerable<string> articleGroups, IProductService productService)
    {
        return articleGroups.Any(group => IsCatalogItemOfGroup(catalogItem.Mlfb, group, productService));
    }

    /// <summary>The topmost folder above the item below the device family and device type entries (or below <paramref name="stopAt"/>).</summary>
    public static CatalogItem GetTopParentWithoutDevice(CatalogItem catalogItem, ICatalogItem stopAt)
    {
        var top = catalogItem;
        while (top.ParentCatalogItem is CatalogItem parent && parent != stopAt && !parent.IsDeviceType && !parent.IsDeviceFamily)
            top = parent;
        return top;
    }

    /// <summary>
    /// A station taken over from a sizing tool keeps its CPU: only an article whose order number starts with the
    /// basis CPU's (dashes and dots ignored) fits.
    /// </summary>
    public static bool CheckCatalogItemForSizerCpuMlfb(Device device, CatalogItem catalogItem)
    {
        var sizerCpuMlfb = device.GetProperty("SizerBasisCpuMlfb")?.ToString();
        if (string.IsNullOrEmpty(sizerCpuMlfb) || string.IsNullOrEmpty(catalogItem.Mlfb))
            return true;
        return catalogItem.Mlfb.Replace("-", string.Empty)
            .StartsWith(sizerCpuMlfb.Replace(".", string.Empty).Replace("-", string.Empty), StringComparison.InvariantCulture);
    }

    /// <summary>With configuration control switched on for the device, only articles that support it fit.</summary>
    public static bool CheckCatalogItemForConfigurationControlSupport(Device device, CatalogItem catalogItem, IProductService productService)
    {
        if (!device.GetProperty("ConfigurationControl").IsTruthy() || string.IsNullOrEmpty(catalogItem.Mlfb))
            return true;
        return productService.GetArticlePropertyValue(catalogItem.Mlfb, "ConfigurationControl").AsString().IsTruthy();
    }

    /// <summary>A standard (non-failsafe) station takes no failsafe module.</summary>
    public static bool CheckFailsafe(this CatalogItem catalogItem, Slot slot, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            return true;
        var device = solutionGraph.GetDevice(slot);
        return device.GetProperty("Failsafe").IsTruthy() || !productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool();
    }
}
