/*
 * Builds the accessory section of an article list for one root item. It walks the "Family" catalog
 * of the item and, for each member, takes the first entry under that member's catalog root. When
 * that entry is a folder, it collects every descendant whose ArticleType is "Accessory". The first
 * such folder becomes the single returned leaf, and all collected accessories are attached beneath
 * it as extra children, built through the base class's CreateLeavesBy with its filtering and
 * hyperlinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;

internal class AccessoryTabMedapsArticleListProvider : BaseMedapsArticleListProvider
{
    public AccessoryTabMedapsArticleListProvider(IProductService productService, ITextProvider<string> textProvider, IUrlService urlService, IAppSettings appSettings) : base(productService, textProvider, urlService, appSettings)
    {
    }

    /// <summary>
    /// This is an iterator method, so nothing runs, not even the null-catalog exception, until the
    /// result is enumerated. It yields nothing when no member catalog starts with a folder.
    /// </summary>
    public override IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem)
    {
        var catalog = ProductService.GetCatalog("Family", catalogItem.Item);
        if (catalog == null)
        {
            throw new Exception("Article Catalog could not be created. (Root-Item: '" + catalogItem.Id + "')");
        }

        var accessoryItems = new List<ICatalogItem>();
        ICatalogItem accessoryFolder = null;

        foreach (var catalogItem1 in catalog)
        {
            var innerCatalog = ProductService.GetCatalog(catalogItem1.Id);
            
            var folder = ProductService.GetCatalog(innerCatalog.Root.Id, innerCatalog.Root.Item)
                                       .ToList()
                                       .FirstOrDefault();
            
            if (folder is { IsFolder: true })
            {
                // Only the first folder is kept as the heading leaf; later folders still
                // contribute their accessories.
                accessoryFolder ??= folder;
                accessoryItems.AddRange(AccessoryItems(innerCatalog, folder, accessoryItems));
            }
        }
        
        if (accessoryFolder is null)
        {
            yield break;
        }
        
        // The empty device type means non-family items get no technical-compare link. Single
        // requires the folder to pass ShouldBeIncluded.
        var leaf = CreateLeavesBy(accessoryFolder.Yield(), "").Single();
        var children = CreateLeavesBy(accessoryItems);
        leaf.Children.AddRange(children);
        yield return leaf;
    }

    private IEnumerable<ICatalogItem> AccessoryItems(ICatalog fromCatalog, ICatalogItem fromAccessoryFolder, IList<ICatalogItem> existingAccessories)
    {
        // Items already collected from earlier folders, as judged by the list's Contains, are
        // skipped.
        return GetChildrenRecursive(fromCatalog, fromAccessoryFolder).Where(catItem => catItem.Item.ArticleType == "Accessory" && !existingAccessories.Contains(catItem));
    }

    /// <summary>
    /// Returns all descendants, with each child's descendants placed before the direct children.
    /// For example, folder F with children A and B, and A1 under A, gives [A1, A, B]. Children are
    /// fetched from the product service with the catalog root id, not through the item's own
    /// GetChildren.
    /// </summary>
    private IEnumerable<ICatalogItem> GetChildrenRecursive(ICatalog fromCatalog, ICatalogItem catalogItem)
    {
        if (catalogItem == null)
        {
            return [];
        }

        var children = ProductService.GetCatalog(fromCatalog.Root.Id, catalogItem.Item).ToList();

        var result = new List<ICatalogItem>();
        
        foreach (var child in children)
        {
            result.AddRange(GetChildrenRecursive(fromCatalog, child));    
        }
        
        result.AddRange(children);
        
        return result;
    }
}
