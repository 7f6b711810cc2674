/*
 * Removes the cable order number 6ES7194-6KC00-0XA0 from the "AccessoryM8M12" folder unless the
 * device's ordered articles include order number 6ES7146-6FF00-0AB0. FilterAccessoryFolder
 * collects the device's articles from the solution graph, FilterCable tests whether that one
 * article is present, and RemoveRedundantCable drops the single cable. Any other parent folder
 * gets the catalog list back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterEt200EcoPn : ICatalogFilter
{
    private const string AccessoryFolder = "AccessoryM8M12";

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
                                                   CatalogItem parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList,
                                                   IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);

        return FilterAccessoryFolder(solutionGraph, productService, catalogList, device, parentCatalogItem);
    }

    private static IEnumerable<CatalogItem> FilterAccessoryFolder(ISolutionGraph solutionGraph,
                                                                  IProductService productService,
                                                                  IEnumerable<CatalogItem> catalogItems,
                                                                  Device device, CatalogItem parentCatalogItem)
    {
        // The articles are collected before the folder test, so the graph is queried on every
        // call; ToList materializes them once.
        var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
        if (parentCatalogItem.Id == AccessoryFolder)
        {
            return FilterCable(articles, catalogItems, productService);
        }

        return catalogItems;
    }

    private static IEnumerable<CatalogItem> FilterCable(IEnumerable<Article> articles, IEnumerable<CatalogItem> catalogItems,
                                                       IProductService productService)
    {
        // A linear scan for one exact order number: a device without that article gets the cable
        // removed, and a device with it keeps the full folder.
        if (!CheckForEcoPnFDi(articles.ToList()))
        {
            return RemoveRedundantCable(catalogItems, productService);
        }

        return catalogItems;
    }

    private static bool CheckForEcoPnFDi(IEnumerable<Article> articles)
    {
        return articles.Any(article => article.Mlfb == "6ES7146-6FF00-0AB0");
    }

    private static IEnumerable<CatalogItem> RemoveRedundantCable(IEnumerable<CatalogItem> items, IProductService productService)
    {
        // Where is deferred, so the cable is filtered only when the caller enumerates the result;
        // items whose Mlfb is null are kept.
        return items.Where(item => item.Mlfb != "6ES7194-6KC00-0XA0");
    }
}
