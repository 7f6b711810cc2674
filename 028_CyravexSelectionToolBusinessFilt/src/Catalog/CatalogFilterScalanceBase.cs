/*
 * Filters a switch's catalog list for the device being configured. GetFilterItems takes the switch
 * MLFB from the first unplugged rack whose type is "Central". Items under the accessories folder
 * go to a filter built by AccessoryCatalogFilterFactory. All other lists pass through
 * GetFilterCatalogItems, which chains exclusions by MLFB, by article group and by folder (read
 * from the switch's product properties), then the conformal-coating and XR5xx SFP-folder filters.
 * Each stage wraps the previous sequence with Where, so the product service is queried only when
 * the result is enumerated.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
///     The base catalog filter for Scalance, XRxxx and XCMxxxx
/// </summary>
internal class CatalogFilterScalanceBase : ICatalogFilter
{
    /// <summary>
    ///     Gets all filter items for SCALANCE Switches
    /// </summary>
    /// <param name="slot">Current slot.</param>
    /// <param name="device">Current device.</param>
    /// <param name="solutionGraph">Current solution graph.</param>
    /// <param name="parentCatalogItem">Parent catalog item.</param>
    /// <param name="catalogList">Complete catalog list.</param>
    /// <param name="productService">Service to access the product it.</param>
    /// <returns>List of catalog items</returns>
    public virtual IEnumerable<CatalogItem> GetFilterItems(Slot? slot, Device device, ISolutionGraph? solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // Only the first central rack counts; if none is found, the MLFB passed on is null.
        var baseDevice = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault(rack => rack.RackType == "Central")?.Mlfb;

        if (IsAccessoriesFolder(parentCatalogItem))
        {
            // The accessories path returns before any of the exclusion, coating or XR stages below
            // are applied.
            return AccessoryCatalogFilterFactory.GetCatalogFilter(productService, solutionGraph, device).GetFilteredItems(parentCatalogItem, catalogList);
        }

        return GetFilterCatalogItems(catalogList, baseDevice, parentCatalogItem, productService);
    }

    protected virtual IEnumerable<CatalogItem> GetFilterCatalogItems(IEnumerable<CatalogItem> catalogList, string switchMlfb, CatalogItem parentCatalogItem, IProductService productService)
    {
        // Each stage receives the output of the previous one, so an item dropped early is never
        // seen by later stages.
        catalogList = FilterByExcludeMlfbProperty(catalogList, switchMlfb, productService);

        catalogList = FilterByExcludeGroupProperty(catalogList, switchMlfb, productService);

        catalogList = FilterByExcludeFolderProperty(catalogList, switchMlfb, productService);

        var filteredItems = FilterByConformalCoating(catalogList, switchMlfb, productService);
        filteredItems = ScalanceXrFilter(filteredItems, switchMlfb, productService);

        return filteredItems;
    }

    public static bool IsAccessoriesFolder(CatalogItem ci)
    {
        return ci.Id == "Accessories_Folder";
    }

    protected IEnumerable<CatalogItem> FilterByConformalCoating(IEnumerable<CatalogItem> filteredItems, string switchMlfb, IProductService productService)
    {
        // Only a conformal-coated switch narrows the list; an uncoated one gets the sequence back
        // unchanged.
        var isConformalCoating = productService.GetArticlePropertyValue(switchMlfb, "ConformalCoating").AsBool();
        if (!isConformalCoating)
        {
            return filteredItems;
        }

        return filteredItems.Where(item => IsAvailableForConformalCoating(productService, item));
    }

    /// Only SFP (to SC or optoelectrical) are allowed to connect to a conformal coated media modules
    private static bool IsAvailableForConformalCoating(IProductService productService, CatalogItem catalogItem)
    {
        //if it is not SFP module it is allowed
        if (!productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "SfpModule"))
        {
            // Items outside the SfpModule group pass, so only SFP modules are tested against the
            // coating rule.
            return true;
        }

        //else it has to be Sfp with conformal coating
        return productService.GetArticlePropertyValue(catalogItem.Mlfb, "ConformalCoating").AsBool()
            //8TA0 is only different regarding connect and electrical data from 8RA0 therefore all properties other than Mlfb are the same
            || catalogItem.Mlfb == "6GK5992-1AM00-8RA0" ||  catalogItem.Mlfb == "6GK5992-1AM00-8TA0";
    }

    /// <summary>
    /// The first matching switch type wins. For XR522 or XR524, the only folder kept is the XR52x
    /// SFP folder; for XR526 the only folder kept is the XR526x one; for XR526-8C the only folder
    /// kept is the 8C one. Articles always pass. For any other switch, just these three SFP folders
    /// are removed.
    /// </summary>
    protected IEnumerable<CatalogItem> ScalanceXrFilter(IEnumerable<CatalogItem> filteredItems, string switchMlfb, IProductService productService)
    {
        if (FilterHelperScalance.IsScalanceXr522(switchMlfb, productService) || FilterHelperScalance.IsScalanceXr524(switchMlfb, productService))
        {
            // A folder survives only through its Id matching the constant; articles pass via the
            // type check.
            var items = filteredItems.Where(x => x.Id == catalogIdMediaModulesSfpForXr52x || x.CatalogItemType != "Folder");
            return items;
        }

        if (FilterHelperScalance.IsScalanceXr526(switchMlfb, productService))
        {
            var items = filteredItems.Where(x => x.Id == catalogIdMediaModulesSfpForXr526x || x.CatalogItemType != "Folder");
            return items;
        }

        if (FilterHelperScalance.IsScalanceXr5268C(switchMlfb, productService))
        {
            var items = filteredItems.Where(x => x.Id == catalogIdMediaModulesSfpForXr526x8c || x.CatalogItemType != "Folder");
            return items;
        }

        // Example: with a non-XR switch, "MediaModulesSfpForXR526x" is dropped while every other
        // item, folder or article, is kept.
        var filteredItems1 = filteredItems.Where(x => x.Id is not (catalogIdMediaModulesSfpForXr52x or catalogIdMediaModulesSfpForXr526x or catalogIdMediaModulesSfpForXr526x8c));
        return filteredItems1;
    }

    private const string catalogIdMediaModulesSfpForXr52x = "MediaModulesSfpForXR502x_52x";
    private const string catalogIdMediaModulesSfpForXr526x = "MediaModulesSfpForXR526x";
    private const string catalogIdMediaModulesSfpForXr526x8c = "MediaModulesSfpForXR526-8C";

    private static IEnumerable<CatalogItem> FilterByExcludeMlfbProperty(IEnumerable<CatalogItem> items, string deviceMlfb, IProductService productService)
    {
        // Excluded MLFBs are compared with each item's Id, not its Mlfb. The query is not
        // materialized, so the property lookup repeats for every item tested.
        var mlfbsToExclude = productService.GetArticlePropertyValues(deviceMlfb, "ExcludeArticleByMlfb").Select(x => x.AsString());
        return items.Where(i => !mlfbsToExclude.Contains(i.Id));
    }

    private static IEnumerable<CatalogItem> FilterByExcludeGroupProperty(IEnumerable<CatalogItem> items, string deviceMlfb, IProductService productService)
    {
        var groupsToExclude = productService.GetArticlePropertyValues(deviceMlfb, "ExcludeArticleByGroup").Select(x => x.AsString());
        // Folders are never removed here. An article is dropped when any of its group names,
        // looked up by Id, appears in the excluded groups.
        return items.Where(i => !i.IsArticle || !productService.GetArticleGroupNames(i.Id).Intersect(groupsToExclude).Any());
    }

    private static IEnumerable<CatalogItem> FilterByExcludeFolderProperty(IEnumerable<CatalogItem> items, string deviceMlfb, IProductService productService)
    {
        // The folder list is materialized once, so the property is read a single time per
        // enumeration of the result.
        var folders = productService.GetArticlePropertyValues(deviceMlfb, "ExcludeFolder").Select(x => x.AsString()).ToList();
        return items.Where(i => i.CatalogItemType != "Folder" || !folders.Contains(i.Id));
    }
}
