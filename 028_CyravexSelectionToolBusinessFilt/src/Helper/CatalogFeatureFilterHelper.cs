using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Filters.Catalog;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Helper;

public static class CatalogFeatureFilterHelper
{
    /// <summary>
    /// Checks wether the article is allowed for the device type according to the feature flags.
    /// </summary>
    public static bool IsAllowedCatalogItem(string id, string deviceTypeId, IProductService productService, IFeatureService featureService)
    {
        // This overload builds the filters from feature flags on each call. The overload further
        // down takes them from an injected factory.
        return IsAllowedInternal(id, deviceTypeId, productService, CatalogFiltersFactory.GetCatalogFeatureFilters(featureService));
    }

    /// <summary>
    /// The article is allowed only if every feature filter returns the candidate list unchanged, in
    /// the same order. Its device types come first and the article item is last.
    /// </summary>
    private static bool IsAllowedInternal(string id, string deviceTypeId, IProductService productService, IEnumerable<ICatalogFilter> catalogFeatureFilters)
    {
        if (string.IsNullOrEmpty(id))
        {
            // A missing id can never be allowed.
            return false;
        }

        var deviceTypeIds = productService.GetDeviceTypeIdsForArticle(id);

        var catalogItems = deviceTypeIds.Select(dt => new CatalogItem(dt, null, null, null, null)).ToList();
        catalogItems.Add(new CatalogItem(id, null, null, "Article", null));

        // SequenceEqual depends on CatalogItem equality and on order. If any filter drops or
        // reorders an item, the article is rejected.
        return catalogFeatureFilters
            .All(filter => catalogItems
                .SequenceEqual(filter.GetFilterItems(null, new Device(deviceTypeId, deviceTypeId), null, null, catalogItems, productService)));
    }

    /// <summary>
    /// Checks wether the article is allowed for the device type according to the feature flags.
    /// </summary>
    public static bool IsAllowedCatalogItem(string id, string deviceTypeId, IProductService productService, ICatalogFiltersFactory catalogFilterFactory)
    {
        return IsAllowedInternal(id, deviceTypeId, productService, catalogFilterFactory.GetCatalogFeatureFilters());
    }
}
