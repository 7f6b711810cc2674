/*
 * Filters accessories using a device's order-only articles and its first unplugged article.
 * Top-level calls (parent position "0") get only bus-adapter filtering. Deeper calls go through
 * CPlug selection, bus adapters, retaining plates and empty folders, and finally the shared Tap104
 * helper. The passes are chained, each taking the previous output, and the product service is
 * consulted per item for group membership.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;

internal class ScalanceXf200CatalogFilter : IAccessoryCatalogFilter
{
    private readonly Device _device;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;

    public ScalanceXf200CatalogFilter(IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
        _device = device;
    }

    public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
    {
        // All order-only articles drive the CPlug and bus-adapter rules, while the unplugged
        // article decides retaining plates and the Tap104 step; the two sets may differ.
        var scalanceArticles = _device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph).ToList();

        var scalance = _device.GetArticlesUnplugged<Article>(_solutionGraph).FirstOrDefault();

        if (parent.Position == "0")
        {
            return FilterBusAdapter(scalanceArticles, items);
        }

        var filteredItems = FilterCPlugs(items.ToList(), scalanceArticles);
        filteredItems = FilterBusAdapter(scalanceArticles, filteredItems);

        // Retaining plates are removed when no unplugged article exists or when it is not in
        // RetainingPlateMountable.
        if (scalance == null || !IsScalanceWithRetainingPlates(scalance.Mlfb))
        {
            filteredItems = filteredItems.Where(i => !_productService.IsMemberOfArticleGroup(i.Mlfb, "RetainingPlate"));
        }

        var filteredItemsNoEmptyFolders = FilterEmptyFolders(filteredItems.ToList());
        // scalance may be null here, and in that case the helper receives a null Mlfb.
        return FilterHelperScalanceTap104.FilterExcludedScalanceTap104(scalance?.Mlfb, filteredItemsNoEmptyFolders, _productService);
    }

    private bool ArticleHasDesign(IEnumerable<Article> articles, string design)
    {
        return articles.Any(article => _productService.GetArticlePropertyValue(article.Mlfb, "Design").AsString() == design);
    }

    private bool CheckForXf200BA(IEnumerable<Article> articles)
    {
        // True if any order-only article is one of the three listed article numbers; these keep
        // bus adapters available.
        return articles.Any(article => article.Mlfb == "6GK5204-2AA00-2GF2" ||
                                       article.Mlfb == "6GK5204-2AA00-2BD2" ||
                                       article.Mlfb == "6GK5204-2AA00-2YF2");
    }

    private IEnumerable<CatalogItem> FilterAllBusAdapter(IEnumerable<CatalogItem> items)
    {
        // Matches by catalog Id, not by article group.
        return items.Where(item => item.Id != "BusAdapter");
    }

    /// <summary>
    /// The only BusAdapter-group items kept when the device includes article 6GK5204-2AA00-2YF2.
    /// </summary>
    private static readonly IList<string> DnaBusAdapters = new List<string> { "6DL1193-6AF00-0AA0", "6DL1193-6AR00-0AA0", "6ES7193-6AP20-0AA0", "6ES7193-6AP40-0AA0", "6AG1193-6AP00-2AA0" };

    private IEnumerable<CatalogItem> FilterBusAdapter(IEnumerable<Article> articles, IEnumerable<CatalogItem> catalogItems)
    {
        // With a listed article, LC bus adapters go, and for 2YF2 every BusAdapter-group item
        // outside DnaBusAdapters goes too. Without a listed article, the BusAdapter entry is
        // dropped by Id.
        if (CheckForXf200BA(articles))
        {
            var filteredCatalogItems = FilterLcBusAdapters(catalogItems, _productService);
            if (CheckForXf200BADna(articles))
            {
                filteredCatalogItems = FilterNotForDnaBusAdapters(filteredCatalogItems, _productService);
            }

            return filteredCatalogItems;
        }

        return FilterAllBusAdapter(catalogItems);
    }

    private IEnumerable<CatalogItem> FilterNotForDnaBusAdapters(IEnumerable<CatalogItem> catalogItems, IProductService productService)
    {
        // Items outside the BusAdapter group always pass.
        return catalogItems.Where(ci => !productService.IsMemberOfArticleGroup(ci.Mlfb, "BusAdapter") || DnaBusAdapters.Contains(ci.Mlfb));
    }

    private bool CheckForXf200BADna(IEnumerable<Article> articles)
    {
        return articles.Any(article => article.Mlfb == "6GK5204-2AA00-2YF2");
    }

    /// <summary>
    /// Builds a removal list rather than a keep list: the result is items minus ciPlugs. Because
    /// Except yields distinct elements, duplicate items also collapse to one.
    /// </summary>
    private IEnumerable<CatalogItem> FilterCPlugs(IList<CatalogItem> items, IList<Article> articles)
    {
        // With no articles nothing is removed, folders included.
        if (articles == null || articles.Count == 0)
        {
            return items;
        }

        // Holds every item in the CPlug group, coated or not, despite its name; items without an
        // Mlfb never enter it.
        var itemsWithoutCoating = items.Where(item => !string.IsNullOrEmpty(item.Mlfb) &&
                                                      _productService.GetArticleGroupNames(item.Mlfb).Contains("CPlug")).ToList();
        var ciPlugs = new List<CatalogItem>();

        // A device without coating removes coated plugs, and a device with coating removes
        // uncoated ones. Because of the else-if, the first rule wins when both kinds of device
        // article are present.
        if (articles.Any(IsScalanceWithoutConformalCoating))
        {
            ciPlugs = itemsWithoutCoating.Where(IsCPlugWithConformalCoating).ToList();
        }
        else if (articles.Any(IsScalanceWithConformalCoating))
        {
            ciPlugs = itemsWithoutCoating.Where(IsCPlugWithoutConformalCoating).ToList();
        }

        if (articles.Any(x => x.Mlfb == "6GK5204-2AA00-2BD2"))
        {
            // For this article the plug 6GK1900-0AB10 is marked for removal as well.
            ciPlugs.Add(itemsWithoutCoating.FirstOrDefault(x => x.Mlfb == "6GK1900-0AB10"));
        }

        if (articles.Any(x => IsScalanceWithRetainingPlates(x.Mlfb)))
        {
            // This is an assignment, not an addition: a retaining-plate-mountable article replaces
            // all earlier choices. Every CPlug except 6GK1900-0AB10 is then removed, and that one
            // plug stays.
            ciPlugs = itemsWithoutCoating.Where(c => c.Mlfb != "6GK1900-0AB10" &&
                                                     _productService.IsMemberOfArticleGroup(c.Mlfb, "CPlug")).ToList();
        }

        // Every folder is removed whenever articles exist, so later folder handling only sees
        // folders when the device has no order-only articles.
        ciPlugs.AddRange(items.Where(ci => ci.IsFolder));

        return items.Except(ciPlugs);
    }

    private bool IsScalanceWithoutConformalCoating(Article article)
    {
        return Mlfbs.ScalanceXF200.WithoutConformalCoating.Contains(article.Mlfb);
    }

    private bool IsScalanceWithConformalCoating(Article article)
    {
        return Mlfbs.ScalanceXF200.WithConformalCoating.Contains(article.Mlfb);
    }

    private bool IsCPlugWithConformalCoating(CatalogItem plug)
    {
        return Mlfbs.Cplugs.WithConformalCoating.Contains(plug.Mlfb);
    }

    private bool IsCPlugWithoutConformalCoating(CatalogItem plug)
    {
        return Mlfbs.Cplugs.WithoutConformalCoating.Contains(plug.Mlfb);
    }

    private bool IsScalanceWithRetainingPlates(string scalanceMlfb)
    {
        return _productService.IsMemberOfArticleGroup(scalanceMlfb, "RetainingPlateMountable");
    }

    private IEnumerable<CatalogItem> FilterLcBusAdapters(IEnumerable<CatalogItem> items, IProductService productService)
    {
        // Re-reads the first order-only Module instead of using the articles list. As a result, LC
        // adapters stay when a listed article is present but is not that first Module.
        var scalanceArticleNumber = _device.GetArticlesAllWithOrderOnly<Module>(_solutionGraph).FirstOrDefault()?.Mlfb;

        if (scalanceArticleNumber is "6GK5204-2AA00-2GF2"
            or "6GK5204-2AA00-2BD2"
            or "6GK5204-2AA00-2YF2")
        {
            return items.Where(x => !productService.IsMemberOfArticleGroup(x.Mlfb, "BusAdapterLc"));
        }

        return items;
    }

    private IEnumerable<CatalogItem> FilterEmptyFolders(ICollection<CatalogItem> filteredItems)
    {
        var foldersToRemove = new List<CatalogItem>();
        foreach (var item in filteredItems)
        {
            if (item.IsFolder)
            {
                // A folder stays only if the catalog for the device type lists at least one
                // article directly under it, so a folder holding only subfolders is removed. Each
                // folder costs one catalog lookup.
                var folderHasChildren = _productService.GetCatalog(_device.DeviceTypeId, item)
                    .Any(child => child.IsArticle);
                if (!folderHasChildren)
                {
                    foldersToRemove.Add(item);
                }
            }
        }

        return filteredItems.Except(foldersToRemove);
    }
}
