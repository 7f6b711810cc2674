/*
 * Filters accessories for a device whose first unplugged article is used as the Scalance article.
 * Every folder except the Accessories folder is removed first, even when there is no Scalance
 * article. CLP items are then narrowed by FilterClpEec, and Tap104 items by the shared helper.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;

internal class ScalanceXC_300CatalogFilter : IAccessoryCatalogFilter
{
    private const string Accessories = "Accessories_Folder";
    private readonly IProductService _productService;
    private readonly Device _device;
    private readonly ISolutionGraph _solutionGraph;

    public ScalanceXC_300CatalogFilter(IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        _productService = productService;
        _device = device;
        _solutionGraph = solutionGraph;
    }

    public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
    {
        // FirstOrDefault yields null if the device has no unplugged article.
        var scalance = _device.GetArticlesUnplugged<Article>(_solutionGraph).FirstOrDefault();
        // Runs before the null check, so the folder rule holds even when the device has no
        // unplugged article.
        items = items.Where(c => c.Id == Accessories || !c.IsFolder);
        if (scalance == null)
        {
            return items;
        }
        items = FilterClpEec(scalance.Mlfb, items, _productService);
        return FilterHelperScalanceTap104.FilterExcludedScalanceTap104(scalance.Mlfb, items, _productService);
    }

    public static IEnumerable<CatalogItem> FilterClpEec(string scalanceMlfb, IEnumerable<CatalogItem> items, IProductService productService)
    {
        // These devices keep every item, CLP ones included.
        if (productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceXC324_4EEC") || productService.IsMemberOfDeviceType(scalanceMlfb, "ScalanceXCH300"))
        {
            return items;
        }

        // Otherwise a CLP item survives only if it also belongs to SCALANCE_WXM766; items outside
        // CLP are untouched.
        return items.Where(x => !productService.IsMemberOfArticleGroup(x.Mlfb, "CLP") || productService.IsMemberOfArticleGroup(x.Mlfb, "SCALANCE_WXM766"));
    }
}
