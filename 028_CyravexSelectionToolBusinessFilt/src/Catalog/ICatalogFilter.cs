using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// Narrows the catalog items offered for a slot of a device; feature filters run one after the other on the output of the previous one.
/// </summary>
public interface ICatalogFilter
{
    IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem? parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService);
}
