using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>The catalog filter of a device type and the feature filters that apply to every catalog.</summary>
public interface ICatalogFiltersFactory
{
    ICatalogFilter GetCatalogFilter(string deviceTypeId, CatalogItem catalogItem);

    IEnumerable<ICatalogFilter> GetCatalogFeatureFilters();
}
