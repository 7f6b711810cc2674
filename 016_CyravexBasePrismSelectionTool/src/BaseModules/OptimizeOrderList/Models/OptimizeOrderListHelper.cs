/*
 * Regroups order items so that article quantities become whole packs of a preferred article
 * number, and provides the lookups that feed this. The public Change... methods split off the
 * items that carry the affected article numbers and total their article counts. They divide that
 * total by the packaging unit, build the regrouped items and append them after the untouched
 * items. The non-summarized path picks one of three strategies depending on whether the items
 * carry devices, containers or both. The summarized path moves whole items and splits the last one
 * with a negative delta. Results mix new items with input items changed in place, so the caller's
 * OrderItem objects are modified too.
 */
using Cyravex.Shared.Units;
using Cyravex.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;

/// <summary>
/// All members are static and keep no state; every change lands on the OrderItem and Article
/// objects passed in.
/// </summary>
public static class OptimizeOrderListHelper
{
    /// <summary>
    /// The delta is set after the loop, so an item with no articles still gets the new delta
    /// article number.
    /// </summary>
    private static void ChangeArticlesMlfb(string mlfb, OrderItem orderItem)
    {
        // Each existing article is switched to the new number in place; the item is not copied.
        foreach (var articleItem in orderItem.Articles)
        {
            articleItem.Mlfb = mlfb;
        }

        if (null != orderItem.OrderDelta)
        {
            orderItem.OrderDelta.Mlfb = mlfb;
        }
    }

    /// <summary>
    /// Totals the counts of all given items, cuts the total into full packs of
    /// preferredPackagingUnit plus leftover singles, and hands both figures to the strategy that
    /// fits the items' device and container mix. A packaging unit of 0 makes the divisions throw
    /// DivideByZeroException.
    /// </summary>
    private static IEnumerable<OrderItem> ChangedArticlePreferredPackagingUnit(IEnumerable<OrderItem> orderItems, string preferredMlfb, int preferredPackagingUnit)
    {
        var allArticles = orderItems.ToList();

        // Items already on the preferred number are counted separately from the rest.
        var preferredMlfbArticles = allArticles.Where(article => article.ArticleMlfb == preferredMlfb).ToList();

        // For those items the contribution is Articles.Count times AllArticleCount times
        // MinProposedOrderQuantity, not just AllArticleCount.
        var differentMlfbArticles = preferredMlfbArticles.Select(
            article => article.Articles.Count * article.AllArticleCount *
                       article.MinProposedOrderQuantity).Sum();

        var filteredOrderItems = allArticles.Except(preferredMlfbArticles);

        // Example: two other items with counts 7 and 5 and no preferred items give 12.
        var filteredOrderItemNumber = filteredOrderItems.Select(item => item.AllArticleCount).DefaultIfEmpty().Sum() +
                                      differentMlfbArticles;

        // Integer division: 12 with a unit of 5 gives 2 packs, 10 converted articles and 2
        // remaining singles.
        var optimizedArticleCount = filteredOrderItemNumber / preferredPackagingUnit;

        var convertedOptimizedNumber = preferredPackagingUnit * optimizedArticleCount;

        var remainingSingles = filteredOrderItemNumber - convertedOptimizedNumber;

        // An empty list counts as Device, and that strategy returns it unchanged.
        return GetOptimizationType(allArticles) switch
        {
            OptimizationType.Device => GetOptimizedArticlesDevice(allArticles, preferredMlfb, optimizedArticleCount,
                remainingSingles, preferredPackagingUnit),
            OptimizationType.Singles => GetOptimizedArticlesSingles(allArticles, preferredMlfb, optimizedArticleCount,
                remainingSingles, preferredPackagingUnit),
            OptimizationType.Mixed => GetOptimizedArticlesMixed(allArticles, preferredMlfb, optimizedArticleCount,
                remainingSingles, preferredPackagingUnit),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Moves whole items to the preferred number, devices first, until the articles that fill full
    /// packs are used up, and splits the item that would overshoot. Example: counts 4 and 3 with a
    /// unit of 5 sum to 7, so 5 are converted. The 4-item is switched entirely, leaving 1. The
    /// 3-item then gets a delta of -1, and a new item with 1 preferred article is added.
    /// </summary>
    public static IEnumerable<OrderItem> ChangedArticlePreferredPackagingUnitSummarized(IEnumerable<OrderItem> orderItems, string preferredMlfb, int preferredPackagingUnit)
    {
        var finalArticles = orderItems.ToList();

        var summarizedArticles = finalArticles.Select(item => item.AllArticleCount).DefaultIfEmpty().Sum();

        var optimizedArticleCount = summarizedArticles / preferredPackagingUnit;

        var convertedOptimizedNumber = preferredPackagingUnit * optimizedArticleCount;

        // Items with a Device sort first; OrderByDescending is a stable sort, so order within each
        // group is kept.
        var orderedFinalItems = finalArticles.OrderByDescending(o => null != o.Device);

        var newItems = new List<OrderItem>();

        foreach (var item in orderedFinalItems)
        {
            // Items with a negative count are passed over but still stay in the result.
            if (item.AllArticleCount < 0)
            {
                continue;
            }

            // Once all convertible articles are placed, the remaining items keep their number.
            if (convertedOptimizedNumber == 0)
            {
                break;
            }

            //falls weniger Artikel im OrderItem vorliegen als packbar sind
            if (item.AllArticleCount <= convertedOptimizedNumber)
            {
                // The whole item fits into what is left to convert, so its articles and delta take
                // the preferred number.
                convertedOptimizedNumber -= item.AllArticleCount;
                item.IsOptimized = true;
                ChangeArticlesMlfb(preferredMlfb, item);
            }
            else
            {
                // The item holds more than remains, so its delta is lowered by the remaining
                // amount. If it had no delta, a negative one is created on its own number, and the
                // remainder reappears below as a new item.
                if (null != item.OrderDelta)
                {
                    item.OrderDelta.Number -= convertedOptimizedNumber;
                }
                else
                {
                    item.OrderDelta = new OrderDelta(item.ArticleMlfb) { Number = -convertedOptimizedNumber };
                }

                // The new item takes the split item's device, project, container and commercial
                // data.
                var optimizedArticle = new Article(preferredMlfb) { ProposedOrderQuantity = convertedOptimizedNumber };

                var optimizedArticles = new List<Article> { optimizedArticle };

                var optimizedNewOrderItem = new OrderItem
                {
                    IsOptimized = true,
                    Articles = optimizedArticles,
                    Device = item.Device,
                    Project = item.Project,
                    ArticleContainer = item.ArticleContainer,
                    CommercialData = item.CommercialData
                };

                newItems.Add(optimizedNewOrderItem);

                // Setting this to 0 ends the loop at the next item.
                convertedOptimizedNumber = 0;
            }
        }

        // Every input item is returned, changed or not, with the split-off items appended.
        return finalArticles.Concat(newItems);
    }

    /// <summary>
    /// Items on either the original or the preferred number are recalculated together, and all
    /// other items come first in the result unchanged. Except also yields each remaining element
    /// only once.
    /// </summary>
    public static IEnumerable<OrderItem> ChangeOrderItemsWithPreferredPackagingUnit(IList<OrderItem> orderItems, string originalMlfb, string preferredMlfb, int preferredPackagingUnit)
    {
        var itemList = orderItems
            .Where(o => o.ArticleMlfb == originalMlfb || o.ArticleMlfb == preferredMlfb).ToList();

        var viewModelList =
            orderItems.Except(itemList);

        var convertedArticleList = ChangedArticlePreferredPackagingUnit(itemList, preferredMlfb, preferredPackagingUnit);

        return viewModelList.Concat(convertedArticleList);
    }

    /// <summary>
    /// Like the method above, but only items on the original number are regrouped, and the
    /// summarized rules are used.
    /// </summary>
    public static IEnumerable<OrderItem> ChangeOrderItemsWithPreferredPackagingUnitSummarized(IList<OrderItem> orderItems, string originalMlfb, string preferredMlfb, int preferredPackagingUnit)
    {
        var itemList = orderItems
            .Where(o => o.ArticleMlfb == originalMlfb).ToList();

        var viewModelList =
            orderItems.Except(itemList);

        var convertedArticleList = ChangedArticlePreferredPackagingUnitSummarized(itemList, preferredMlfb, preferredPackagingUnit);

        return viewModelList.Concat(convertedArticleList);
    }

    /// <summary>
    /// Applies an item's delta to the union item. A positive Number appends that many new articles
    /// of the item's number; a negative one removes that many articles from the end.
    /// </summary>
    private static void ChangeUnionOrderItemOrderDeltaArticles(OrderItem orderItem, OrderItem unionOrderItem)
    {
        if (null == orderItem.OrderDelta)
        {
            return;
        }

        if (orderItem.OrderDelta.Number >= 0)
        {
            for (var i = 0; i < orderItem.OrderDelta.Number; i++)
            {
                unionOrderItem.Articles.Add(new Article(orderItem.ArticleMlfb));
            }
        }
        else
        {
            for (var i = orderItem.OrderDelta.Number; i < 0; i++)
            {
                // Removal stops silently once the list is empty: a delta of -3 against 2 collected
                // articles removes both and skips the third step.
                if (unionOrderItem.Articles.Any())
                {
                    unionOrderItem.Articles.Remove(unionOrderItem.Articles.Last());
                }
            }
        }
    }

    /// <summary>
    /// With several items, adds one standalone item that holds the packs under an
    /// "OptimizedArticles" container and keeps each input item, marked as optimized. With one item,
    /// replaces it with a new item that carries the packs and the original's context.
    /// </summary>
    private static IEnumerable<OrderItem> CreateOptimizedItemsForDevice(IReadOnlyCollection<OrderItem> itemList, string preferredMlfb,int optimizedArticleCount, int packagingUnit)
    {
        var outputItems = new List<OrderItem>();

        if (itemList.Count > 1)
        {
            // The tuple is (0, packs times unit, unit, packs times unit); 2 packs of 5 give (0,
            // 10, 5, 10).
            var optimizedOrderItem = CreateOptimizedOrderItem(preferredMlfb, optimizedArticleCount,
                "OptimizedArticles", new Tuple<int, int, int, int>(0, packagingUnit * optimizedArticleCount, packagingUnit, packagingUnit * optimizedArticleCount));

            outputItems.Add(optimizedOrderItem);

            // Select is lazy, so these assignments only run when AddRange enumerates it.
            var optimizedItems = itemList.Select(item =>
            {
                item.OptimizedDatas = new Tuple<int, int, int, int>(item.ArticleCount, 0, 0, 0);
                item.IsOptimized = true;

                return item;
            });

            outputItems.AddRange(optimizedItems);
        }
        else
        {
            var optimizedArticle = new Article(preferredMlfb) { ProposedOrderQuantity = optimizedArticleCount };

            var onlyItem = itemList.FirstOrDefault();
            if (null == onlyItem)
            {
                return outputItems;
            }

            // Only this replacement is returned, not the single input item itself.
            var optimizedOrderItem = new OrderItem
            {
                IsOptimized = true,
                Articles = new List<Article> { optimizedArticle },
                Device = onlyItem.Device,
                Project = onlyItem.Project,
                ArticleContainer = onlyItem.ArticleContainer,
                CommercialData = onlyItem.CommercialData,
                OptimizedDatas = new Tuple<int, int, int, int>(0, packagingUnit * optimizedArticleCount, packagingUnit, packagingUnit * optimizedArticleCount)
            };

            outputItems.Add(optimizedOrderItem);
        }

        return outputItems;
    }

    /// <summary>
    /// Builds an optimized item with one article of the given quantity under a new container of the
    /// given type; it has no device, project or commercial data.
    /// </summary>
    private static OrderItem CreateOptimizedOrderItem(string mlfb, int proposedOrderQuantity, string containerType, Tuple<int, int, int, int> data)
    {
        var tempContainer = new ArticleContainer(containerType);

        var optimizedArticle = new Article(mlfb) { ProposedOrderQuantity = proposedOrderQuantity };

        var optimizedOrderItem = new OrderItem
        {
            IsOptimized = true,
            Articles = new List<Article> { optimizedArticle },
            ArticleContainer = tempContainer
        };

        optimizedOrderItem.OptimizedDatas = data;

        return optimizedOrderItem;
    }

    /// <summary>
    /// Covers leftover singles for the device strategy. With several items, a new item on the first
    /// item's number holds them. With one item, that item is reused and marked optimized, and its
    /// tuple records its own count and the singles with a unit of 1.
    /// </summary>
    private static IEnumerable<OrderItem> CreateSingleItemForDevice(IReadOnlyCollection<OrderItem> itemList, int optimizedArticleCount, int singleArticleCount)
    {
        var onlyItem = itemList.FirstOrDefault();

        if (null == onlyItem)
        {
            return Enumerable.Empty<OrderItem>();
        }

        if (itemList.Count > 1)
        {
            var singleOrderItem = CreateOptimizedOrderItem(onlyItem.ArticleMlfb,
                singleArticleCount, "OptimizedArticles", new Tuple<int, int, int, int>(0, singleArticleCount, 1, singleArticleCount));

            return Enumerable.Repeat(singleOrderItem, 1);
        }
        else
        {
            onlyItem.OptimizedDatas = new Tuple<int, int, int, int>(onlyItem.AllArticleCount, singleArticleCount, 1, singleArticleCount);
            onlyItem.IsOptimized = true;

            return Enumerable.Repeat(onlyItem, 1);
        }
    }

    /// <summary>
    /// Builds the singles item on the number of the first item not already on the preferred number,
    /// taking device, project, container and commercial data from tempItem. If every item is on the
    /// preferred number, nothing is produced.
    /// </summary>
    private static IEnumerable<OrderItem> CreateSingleItemForSingles(IEnumerable<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleCount, OrderItem tempItem)
    {
        var singleItem = itemList.FirstOrDefault(a => a.ArticleMlfb != preferredMlfb);

        if (null == singleItem)
        {
            return Enumerable.Empty<OrderItem>();
        }

        var optimizedArticle = new Article(singleItem.ArticleMlfb) { ProposedOrderQuantity = singleCount };

        var optimizedOrderItem = new OrderItem
        {
            IsOptimized = true,
            Articles = new List<Article> { optimizedArticle },
            Device = tempItem.Device,
            Project = tempItem.Project,
            ArticleContainer = tempItem.ArticleContainer,
            CommercialData = tempItem.CommercialData,
            OptimizedDatas = new Tuple<int, int, int, int>(0, singleCount, 1, singleCount)
        };

        return Enumerable.Repeat(optimizedOrderItem, 1);
    }

    /// <summary>
    /// Reads PackagingUnit for the number and falls back to MinProposedOrderQuantity. Returns null
    /// for a null or empty number, or when neither property has a value.
    /// </summary>
    public static int? GetArticlePreferredPackagingUnit(IProductService productService, string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            return null;
        }

        var packageUnit = productService.GetArticlePropertyValue(mlfb, "PackagingUnit");

        if (packageUnit.IsNull)
        {
            packageUnit = productService.GetArticlePropertyValue(mlfb, "MinProposedOrderQuantity");
        }

        if (packageUnit.IsNull)
        {
            return null;
        }

        return packageUnit.AsInt();
    }

    /// <summary>
    /// Sums quantities for one number: deltas add their signed Number, and other articles add their
    /// ProposedOrderQuantity. Example: quantities 4 and 6 plus a delta of -2 give 8.
    /// </summary>
    private static int GetArticlesCount(IEnumerable<Article> articles, string mlfb)
    {
        var count = 0;

        foreach (var article in articles.Where(a => a.Mlfb == mlfb))
        {
            if (article is OrderDelta delta)
            {
                count += delta.Number;

                continue;
            }

            if (article.ProposedOrderQuantity == 0)
            {
                continue;
            }

            count += article.ProposedOrderQuantity;
        }

        return count;
    }

    /// <summary>
    /// As an iterator, this runs nothing until enumerated. It yields one new Article per number in
    /// the preferred-packaging-unit group whose summed count is at least 10 and whose PackagingUnit
    /// property equals 1 of Unit.Number.
    /// </summary>
    public static IEnumerable<Article> GetArticlesForOptimizeOrderQuantity(ISolutionGraph solutionGraph, IProductService productService)
    {
        var articlesWithPreferredPackagingUnit = GetArticlesWithPreferredPackagingUnit(solutionGraph, productService).ToList();

        if (!articlesWithPreferredPackagingUnit.Any())
        {
            yield break;
        }

        var groupedArticles = articlesWithPreferredPackagingUnit.GroupBy(a => a.Mlfb);

        foreach (var group in groupedArticles)
        {
            var articleCount = GetArticlesCount(group.ToList(), group.Key);

            var articlePreferredPackagingUnit = productService.GetArticlePropertyValue(group.Key, "PackagingUnit");

            if (null == articlePreferredPackagingUnit)
            {
                continue;
            }

            if (articleCount < 10)
            {
                continue;
            }

            if (!(articlePreferredPackagingUnit == 1.As(Unit.Number)))
            {
                continue;
            }

            yield return new Article(group.Key);
        }
    }

    /// <summary>
    /// Filters every Article in the solution graph by membership in the "PreferredPackagingUnit"
    /// article group; several articles per number are kept and grouped by the caller.
    /// </summary>
    private static IEnumerable<Article> GetArticlesWithPreferredPackagingUnit(ISolutionGraph solutionGraph, IProductService productService)
    {
        return solutionGraph.GetIdentifiables<Article>().Where(a => productService.IsMemberOfArticleGroup(a.Mlfb, "PreferredPackagingUnit"));
    }

    /// <summary>
    /// Looks the number up on both sides of each pair and returns the opposite side. The last match
    /// wins: for A, the pairs (A, B) then (C, A) return C. Returns null when nothing matches.
    /// </summary>
    public static string? GetNewPossibleMlfbFromMappings(string originalMlfb, IEnumerable<KeyValuePair<string, string>> mlfbMappings)
    {
        string? foundMlfb = null;

        foreach (var mapping in mlfbMappings)
        {
            if (mapping.Key == originalMlfb)
            {
                foundMlfb = mapping.Value;
            }

            if (mapping.Value == originalMlfb)
            {
                foundMlfb = mapping.Key;
            }
        }

        return foundMlfb;
    }

    /// <summary>
    /// Mixed when both containers and devices occur, Device when no item has a container, otherwise
    /// Singles.
    /// </summary>
    private static OptimizationType GetOptimizationType(List<OrderItem> deviceOrderedOrderItems)
    {
        var hasContainerItems = deviceOrderedOrderItems.Any(item => item.ArticleContainer != null);
        var hasDevices = deviceOrderedOrderItems.Any(item => item.Device != null);

        return hasContainerItems && hasDevices ? OptimizationType.Mixed :
            !hasContainerItems ? OptimizationType.Device : OptimizationType.Singles;
    }

    /// <summary>
    /// Returns the input unchanged when no full pack fits or the list is empty. Otherwise the
    /// singles item, if there are singles, comes first, followed by the pack items.
    /// </summary>
    private static IEnumerable<OrderItem> GetOptimizedArticlesDevice(List<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleArticleCount, int packagingUnit)
    {
        if (optimizedArticleCount < 1)
        {
            return itemList;
        }

        if (!itemList.Any())
        {
            return itemList;
        }

        var resultItemList = new List<OrderItem>();

        if (singleArticleCount >= 1)
        {
            resultItemList.AddRange(CreateSingleItemForDevice(itemList, optimizedArticleCount, singleArticleCount));
        }

        resultItemList.AddRange(CreateOptimizedItemsForDevice(itemList, preferredMlfb, optimizedArticleCount, packagingUnit));

        return resultItemList;
    }

    /// <summary>
    /// Keeps items on other numbers that have no container as they are. Adds a "SingleArticles"
    /// item for the leftover on the first other number whenever one exists, then the pack item.
    /// Other input items appear only when they carry a device and packs were formed.
    /// </summary>
    private static IEnumerable<OrderItem> GetOptimizedArticlesMixed(List<OrderItem> itemList, string preferredMlfb,
        int optimizedArticleCount, int singleArticleCount, int packageUnit)
    {
        var resultItemList = new List<OrderItem>();

        var otherItems = itemList.Where(a => a.ArticleMlfb != preferredMlfb).ToList();

        var optimizedItem = otherItems.FirstOrDefault();

        var deviceOrderItemList = otherItems.Where(item => item.ArticleContainer == null).ToList();
        resultItemList.AddRange(deviceOrderItemList);

        if (null != optimizedItem)
        {
            var singleOrderItem =
                CreateOptimizedOrderItem(optimizedItem.ArticleMlfb, singleArticleCount, "SingleArticles", new Tuple<int, int, int, int>(0, singleArticleCount, 1, singleArticleCount));

            resultItemList.Add(singleOrderItem);
        }

        if (optimizedArticleCount > 0)
        {
            var optimizedOrderItem = CreateOptimizedOrderItem(preferredMlfb, optimizedArticleCount,
                "OptimizedArticles", new Tuple<int, int, int, int>(0, packageUnit * optimizedArticleCount, packageUnit, packageUnit * optimizedArticleCount));

            resultItemList.Add(optimizedOrderItem);
        }

        if (optimizedArticleCount <= 0)
        {
            return resultItemList;
        }

        // Select runs before the Where during AddRange, so every item with a device gets the tuple
        // and flag, including ones already added above. The Where only keeps them from being added
        // twice.
        var devices = itemList.Where(item => item.Device != null).Select(item =>
        {
            item.OptimizedDatas = new Tuple<int, int, int, int>(item.ArticleCount, 0, 1, 0);
            item.IsOptimized = true;
            return item;
        });

        resultItemList.AddRange(devices.Where(item => !deviceOrderItemList.Contains(item)));

        return resultItemList;
    }

    /// <summary>
    /// Uses the first item as context: an optional singles item, then, if packs fit, a pack item.
    /// The pack item's container is replaced by the first item's container, along with its device,
    /// project and commercial data. Input items themselves are not returned.
    /// </summary>
    private static IEnumerable<OrderItem> GetOptimizedArticlesSingles(List<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleCount, int packageUnit)
    {
        if (!itemList.Any())
        {
            return Enumerable.Empty<OrderItem>();
        }

        var tempItem = itemList.FirstOrDefault();

        if (null == tempItem)
        {
            return Enumerable.Empty<OrderItem>();
        }

        var resultItemList = new List<OrderItem>();

        if (singleCount >= 1)
        {
            resultItemList.AddRange(CreateSingleItemForSingles(itemList, preferredMlfb, optimizedArticleCount, singleCount, tempItem));
        }

        if (optimizedArticleCount <= 0)
        {
            return resultItemList;
        }

        var optimizedOrderItem = CreateOptimizedOrderItem(preferredMlfb, optimizedArticleCount,
            "OptimizedArticles", new Tuple<int, int, int, int>(0, packageUnit * optimizedArticleCount, packageUnit, packageUnit * optimizedArticleCount));

        optimizedOrderItem.Device = tempItem.Device;
        optimizedOrderItem.Project = tempItem.Project;
        optimizedOrderItem.ArticleContainer = tempItem.ArticleContainer;
        optimizedOrderItem.CommercialData = tempItem.CommercialData;

        resultItemList.Add(optimizedOrderItem);

        return resultItemList;
    }

    /// <summary>
    /// Merges items into one new item whose Articles collect every item's articles, adjusted by
    /// each item's delta. The first non-null device wins; if there is one, the first project is
    /// taken with it and the container stays unset. Otherwise only the first non-null container is
    /// used.
    /// </summary>
    public static OrderItem GetUnionArticlesOrderItem(IList<OrderItem> orderItems)
    {
        var tempDevice = orderItems.Select(item => item.Device)
            .FirstOrDefault(d => null != d);

        var tempProject = orderItems.Select(item => item.Project)
            .FirstOrDefault(p => null != p);

        var tempContainer = orderItems.Select(item => item.ArticleContainer)
            .FirstOrDefault(c => null != c);

        var unionOrderItem = new OrderItem
        {
            Articles = new List<Article>()
        };

        if (null != tempDevice)
        {
            unionOrderItem.Device = tempDevice;
            unionOrderItem.Project = tempProject;
        }
        else
        {
            unionOrderItem.ArticleContainer = tempContainer;
        }

        // Items with articles come first, so negative deltas of items without articles find
        // articles to remove; deltas add or remove against the articles collected so far.
        foreach (var orderItem in orderItems
                     .OrderByDescending(o=> o.Articles.Any()).ToList())
        {
            var articles = orderItem.Articles;

            unionOrderItem.Articles.AddRange(articles);

            ChangeUnionOrderItemOrderDeltaArticles(orderItem, unionOrderItem);
        }

        return unionOrderItem;
    }
}
