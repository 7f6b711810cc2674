/*
 * Returns the catalog list unchanged, so every entry is offered whatever the slot, device or
 * graph; the other arguments are not read.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterDefault : ICatalogFilter
{
    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem? parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        return catalogList;
    }
}
