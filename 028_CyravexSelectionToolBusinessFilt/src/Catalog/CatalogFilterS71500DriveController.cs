/*
 * Passes a copy of the catalog list through the injected motion filter only, with no slot,
 * failsafe or Siplus checks, and returns its result.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

public class CatalogFilterS71500DriveController : ICatalogFilter
{
    private readonly ICpuLoadStatusCatalogFilter _motionFilter;

    public CatalogFilterS71500DriveController(ICpuLoadStatusCatalogFilter motionFilter)
    {
        _motionFilter = motionFilter;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
        CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // ToList hands the motion filter a List; slot and parentCatalogItem are not used.
        var catalogItems =
            _motionFilter.ApplyMotionFilter(catalogList.ToList(), productService, solutionGraph, device);
        return catalogItems;
    }
}
