/*
 * Provides catalog items for one lookup id through an IProductService, filtered by the solution
 * graph, device and culture given at construction. GetRootChildren and GetChildren browse the tree
 * one level at a time, and AllMlfbs walks the whole tree to collect article Mlfb values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;

internal class DefaultCatalogFactory : ICatalogFactory
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _graph;
    private readonly Device _device;
    private readonly CultureInfo _culture;

    public DefaultCatalogFactory(string lookUpId, IProductService productService, ISolutionGraph graph, Device device, CultureInfo culture)
    {
        _productService = productService;
        _graph = graph;
        _device = device;
        _culture = culture;

        LookUpId = lookUpId;
    }

    public string LookUpId { get; }
    /// <summary>
    /// A null lookup id means there is no catalog to browse.
    /// </summary>
    public bool HasArticles => LookUpId != null;

    public IEnumerable<string> AllMlfbs()
    {
        var rootItem = CreateRootItem();

        // The whole tree is queried fresh from the service using the invariant culture, and cached
        // parent children are ignored; an item passes the filter only if IsArticle is true.
        return GetChildren(LookUpId, rootItem)
            .DepthFlatten(c => GetChildren(LookUpId, c))
            .Where(c => c.IsArticle)
            .Select(c => c.Mlfb);
    }

    public IEnumerable<CatalogItem> GetRootChildren()
    {
        var rootItem = CreateRootItem();
        return GetChildren(rootItem);
    }

    public IEnumerable<CatalogItem> GetChildren(CatalogItem parent)
    {
        // A parent whose Children are already filled is read from them, so the service is not
        // queried again.
        var alreadyLoaded = parent.Children.Any();

        // The list is materialized because HasChildren needs all the siblings to test each item's
        // Position.
        var myItems = alreadyLoaded
            ? parent.Children.Select(c => c.Item).ToList()
            : _productService.GetFilteredAccessoryCatalogItems(_graph, _device, LookUpId, parent, _culture).ToList();

        foreach (var item in myItems)
        {
            // Folders with no children are left out; articles are always kept. Because this is an
            // iterator, nothing is loaded until the result is enumerated.
            if (_productService.HasChildren(LookUpId, myItems, item.Position) || item.IsArticle)
            {
                yield return item;
            }
        }
    }

    private CatalogItem CreateRootItem()
    {
        // A new synthetic root at Position "0" is made on each call.
        var rootItem = new CatalogItem(LookUpId, "", null, null, null, true)
        {
            Position = "0"
        };
        return rootItem;
    }

    private IEnumerable<CatalogItem> GetChildren(string catalogId, CatalogItem parent)
    {
        return _productService.GetFilteredAccessoryCatalogItems(_graph, _device, catalogId, parent, CultureInfo.InvariantCulture);
    }
}
