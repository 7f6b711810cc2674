/*
 * Builds a catalog view that keeps the tree for a fixed number of levels below the root and
 * collapses everything deeper into flat article lists. Every child lookup goes to the product
 * service with the root's source. Flatten rewrites each kept node's Children in place, so a call
 * changes the items the service returned.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

namespace Cyravex.Base.SelectionTool.Reporting.Catalogs;

internal class FlatCatalog : ICatalog
{
    private readonly IProductService _productService;
    private readonly int _maxLevel;

    public FlatCatalog(ICatalogItem catalogItem, int maxLevel, IProductService productService)
    {
        Root = catalogItem;
        _maxLevel = maxLevel;
        _productService = productService;
    }

    public ICatalogItem? Root { get; }

    /// <summary>
    /// Example with maxLevel 2: the root's children (level 0) and grandchildren (level 1) keep
    /// their structure. Each grandchild's Children becomes the Article items found below it.
    /// </summary>
    private IEnumerable<ICatalogItem> Flatten(IEnumerable<ICatalogItem> catalogItems, int currentLevel, int maxLevel)
    {
        if (currentLevel >= maxLevel)
        {
            return catalogItems.DepthFlatten(catalogItem => GetChildren(catalogItem))
                .Where(catalogItem => catalogItem.CatalogItemType == "Article");
        }

        var list = new List<ICatalogItem>();
        foreach (var catalogItem in catalogItems)
        {
            var children = Flatten(GetChildren(catalogItem), currentLevel + 1, maxLevel);
            // ToList evaluates the lazy sequence once, so the assigned Children is a fixed list
            // rather than a query run again on each read.
            catalogItem.Item.Children = children
                .ToList();
            list.Add(catalogItem);
        }

        return list;
    }

    public IEnumerable<ICatalogItem> GetAllItems(Predicate<ICatalogItem> predicate)
    {
        if (predicate == null)
        {
            predicate = catalogItem => catalogItem.CatalogItemType == "Article";
        }

        return CatalogItemHelper.GetChildrenRecursive(_productService, Root?.Item)
            .Where(item => predicate(item));
    }

    public IEnumerable<ICatalogItem> GetChildren(ISolutionGraph solutionGraph, Device device, Slot slot,
        ICatalogItem item)
    {
        var children = GetChildren(Root);
        return Flatten(children, 0, _maxLevel);
    }

    /// <summary>
    /// The query always uses Root's source, not the parent's own source, and keeps only items that
    /// are articles or folders.
    /// </summary>
    private IEnumerable<ICatalogItem> GetChildren(ICatalogItem parent)
    {
        var childCatalogItems = _productService.GetCatalog(Root.Item.Source, parent.Item);

        return childCatalogItems
            .Where(item => item.IsArticle || item.IsFolder);
    }

    public ICatalog GetSubCatalog(string newRootId)
    {
        return null;
    }
}
