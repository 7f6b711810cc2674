/*
 * Builds a plugin catalog tree for a device from the product service's filtered accessory catalog.
 * GetCatalog resolves the device in the solution graph, uses the mlfb of its first Module article
 * as the root id, and fetches the items below the catalog root. AddSubItems then turns folders
 * into nested CatalogFolders and articles into CatalogArticle leaves, querying the product service
 * again for each folder's children.
 */
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginCatalogDataProvider : ICatalogDataProvider
{
    private readonly ILocaleAppComponent _localeAppComponent;

    private readonly IGraphAccessorServices _services;

    public PluginCatalogDataProvider(IGraphAccessorServices services,
        ILocaleAppComponent localeAppComponent)
    {
        _services = services;
        _localeAppComponent = localeAppComponent;
    }

    private void AddSubItems(CatalogFolder folder, Device device, System.Collections.Generic.IReadOnlyCollection<CatalogItem> catalogItems,
        string rootId)
    {
        foreach (var item in catalogItems)
        {
            // The folder and article checks are independent, so an item with both flags gets both
            // a subfolder and an article entry.
            if (item.IsFolder)
            {
                var subFolder = new CatalogFolder(item.Id);
                var subItems =
                    _services.ProductService
                        .GetFilteredAccessoryCatalogItems(_services.SolutionGraph, device, rootId, item,
                            _localeAppComponent.CurrentCulture).ToList();

                // Recursion depth follows the folder nesting, and each subfolder is filled before
                // it is added to its parent.
                AddSubItems(subFolder, device, subItems, rootId);

                folder.Add(subFolder);
            }

            if (item.IsArticle)
            {
                folder.Add(new CatalogArticle(item.Id));
            }
        }
    }

    public CatalogFolder? GetCatalog(IReadOnlyDevice device)
    {
        var innerDevice = _services.SolutionGraph.GetIdentifiable<Device>(device.Id);
        var module = innerDevice.GetArticlesAll<Module>(_services.SolutionGraph).FirstOrDefault();
        // A device without any Module article has no catalog, so null is returned.
        if (module == null)
        {
            return null;
        }

        var catalog = _services.ProductService.GetCatalog(innerDevice.DeviceTypeId);
        var catalogItems = _services.ProductService.GetFilteredAccessoryCatalogItems(_services.SolutionGraph, innerDevice, module.Mlfb, catalog.Root.Item, _localeAppComponent.CurrentCulture).ToList();

        var folder = new CatalogFolder(catalog.Root.Id);
        AddSubItems(folder, innerDevice, catalogItems, module.Mlfb);
        return folder;
    }
}
