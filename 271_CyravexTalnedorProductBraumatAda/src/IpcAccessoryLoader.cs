/*
 * Reads the accessory catalog of a device type from the product service into a tree of folders and
 * articles, and flattens such a tree into a plain sequence of articles. GetAccessories starts from
 * a root catalog item at position "0". GetCatalogChildren queries against an empty solution graph
 * and a blank device of the given type, and recurses into each child item that has children of its
 * own.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class IpcAccessoryLoader
{
    private readonly ICultureProvider _cultureProvider;
    private readonly IProductService _productService;

    public IpcAccessoryLoader(IServiceContainer serviceContainer)
    {
        _productService = serviceContainer.Resolver.Resolve<IProductService>();
        _cultureProvider = serviceContainer.CultureProvider;
    }

    public Catalog GetAccessories(string deviceTypeId)
    {
        var culture = _cultureProvider.GetCurrentCulture();
        var accessoryCatalogItem =
            new CatalogItem(deviceTypeId, "", null, null, null, true) { Position = "0" };

        return GetCatalogChildren(accessoryCatalogItem, deviceTypeId, culture);
    }

    public IEnumerable<CatalogArticle> GetCatalogArticlesFlat(Catalog catalog)
    {
        var articles = catalog.GetItems().OfType<CatalogArticle>();
        // Articles are yielded as new CatalogArticle objects that carry only the Mlfb of the
        // original.
        foreach (var article in articles) yield return new CatalogArticle((article).Mlfb);

        var folders = catalog.GetItems().OfType<CatalogFolder>();

        // A folder's own articles come first, then the subfolders are walked depth-first in
        // catalog order, so nested articles follow those of their parent.
        foreach (var folder in folders)
        {
            var subFolderArticles = GetCatalogArticlesFlat(folder);
            foreach (var article in subFolderArticles) yield return article;
        }
    }

    private CatalogFolder GetCatalogChildren(CatalogItem parentCatalogItem, string deviceTypeId, CultureInfo culture)
    {
        var emptySolutionGraph = new SolutionGraph();
        var device = new Device("", deviceTypeId);
        var catalog = new AccessoryCatalogFolder("");

        var children = _productService
            .GetFilteredAccessoryCatalogItems(emptySolutionGraph, device, device.DeviceTypeId, parentCatalogItem,
                culture).ToList();

        foreach (var item in children)
        {
            // Null entries are skipped. A non-article item without children is left out, so empty
            // folders never appear in the tree.
            if (item == null) continue;

            if (item.IsArticle)
            {
                catalog.Add(new CatalogArticle(item.Mlfb));
            }
            else if (_productService.HasChildren(device.DeviceTypeId, children, item.Position))
            {
                var childItem = GetCatalogChildren(item, deviceTypeId, culture);

                catalog.Add(childItem);
            }
        }

        return catalog;
    }

    /// <summary>
    /// Offers public Add overloads for folders and articles that forward to the base CatalogFolder.
    /// </summary>
    private sealed class AccessoryCatalogFolder(string id) : CatalogFolder(id)
    {
        public new void Add(CatalogFolder item) => base.Add(item);

        public new void Add(CatalogArticle item) => base.Add(item);
    }
}
