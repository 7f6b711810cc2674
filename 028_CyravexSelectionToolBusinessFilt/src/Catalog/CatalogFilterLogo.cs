using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// Catalog filter for LOGO!: its only device-dependent choice is the SIPLUS catalog (see
/// DevicePropertyFilterLogo), so the SIPLUS filter decides what is shown or greyed out.
/// </summary>
internal class CatalogFilterLogo : ICatalogFilter
{
    private readonly SiplusCatalogFilter _siplusCatalogFilter = new();

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem? parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        _siplusCatalogFilter.InitializeFor(device);
        return _siplusCatalogFilter.ApplySiplusFilter(device, catalogList, productService);
    }
}
