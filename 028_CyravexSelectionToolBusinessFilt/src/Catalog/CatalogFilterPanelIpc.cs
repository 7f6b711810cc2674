using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IPC;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// Catalog filter for panel IPCs with extension units: control elements are not offered while the
/// device's IPC does not support them (the condition of ControlElementsNotForIpcConfigurationRule);
/// what remains goes through the software package filter.
/// </summary>
internal class CatalogFilterPanelIpc : ICatalogFilter
{
    private readonly ICatalogFilter _softwarePackagesFilter;

    public CatalogFilterPanelIpc(ICatalogFilter softwarePackagesFilter)
    {
        _softwarePackagesFilter = softwarePackagesFilter;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem? parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        var ipc = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).FirstOrDefault(article => productService.IsIpc(article.Mlfb));
        if (ipc != null && !IpcMlfbsForControlElementsHelper.DoesIpcSupportControlElements(ipc.Mlfb, device))
        {
            catalogList = catalogList.Where(item => !item.IsArticle
                                                    || !(productService.IsMemberOfArticleGroup(item.Mlfb, "ControlElement")
                                                         || productService.IsMemberOfArticleGroup(item.Mlfb, "ControlElementsAccessory")));
        }

        return _softwarePackagesFilter.GetFilterItems(slot, device, solutionGraph, parentCatalogItem, catalogList, productService);
    }
}
