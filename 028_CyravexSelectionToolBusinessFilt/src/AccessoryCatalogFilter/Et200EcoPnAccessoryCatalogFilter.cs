/*
 * Drops one cable article from the AccessoryM8M12 folder unless the device's ordered articles
 * include the article tested by CheckForEcoPnFDi. Any other parent folder passes through
 * unchanged. The device's articles are read from the solution graph each time items are filtered.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    internal class Et200EcoPnAccessoryCatalogFilter : IAccessoryCatalogFilter
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly Device _device;

        public Et200EcoPnAccessoryCatalogFilter(Device device, ISolutionGraph solutionGraph)
        {
            _device         = device;
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
        {
            var solutionGraph = _solutionGraph;
            return FilterAccessoryFolder(solutionGraph, items, _device, parent);
        }

        private const string AccessoryFolder = "AccessoryM8M12";

        private static IEnumerable<CatalogItem> FilterAccessoryFolder(ISolutionGraph solutionGraph, IEnumerable<CatalogItem> catalogItems,
                                                                      Device device, CatalogItem parentCatalogItem)
        {
            var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
            // Example: if the parent id is "AccessoryM8M12" and no matching article is among the
            // device's articles, items whose Mlfb is the cable number are removed. If the article
            // is present, all items stay.
            return parentCatalogItem.Id != AccessoryFolder ? catalogItems : FilterCable(articles, catalogItems);
        }

        private static IEnumerable<CatalogItem> FilterCable(IEnumerable<Article> articles, IEnumerable<CatalogItem> catalogItems)
        {
            return !CheckForEcoPnFDi(articles.ToList()) ? RemoveRedundantCable(catalogItems) : catalogItems;
        }

        private static bool CheckForEcoPnFDi(IEnumerable<Article> articles)
        {
            return articles.Any(article => article.Mlfb == "6ES7146-6FF00-0AB0");
        }

        private static IEnumerable<CatalogItem> RemoveRedundantCable(IEnumerable<CatalogItem> items)
        {
            // Where is lazy, so the filtering happens when the result is enumerated. Items with a
            // null Mlfb are kept.
            return items.Where(item => item.Mlfb != "6ES7194-6KC00-0XA0");
        }
    }
}
