using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Helper;

/// <summary>Marks the CPUs in a catalog list with the motion-control load status they would have in the device.</summary>
public interface ICpuLoadStatusCatalogFilter
{
    List<CatalogItem> ApplyMotionFilter(List<CatalogItem> filteredCatalogItems, IProductService productService, ISolutionGraph solutionGraph, Device device);
}
