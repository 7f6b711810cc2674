/*
 * Regroups order quantities of an article into a preferred packaging unit by splitting each amount
 * into full packs under a preferred number and a remainder under the original or first
 * non-preferred number. The public change methods pick out the affected items and pass them to one
 * of two algorithms. The summarized algorithm changes items in place and appends split-off items.
 * The type-based algorithm chooses device, singles or mixed handling from whether the items carry
 * a device, a container or both. Helpers read the packaging unit from the product service, count
 * signed article quantities, map article numbers in either direction and merge several items into
 * one union item. Input items are often modified rather than copied, so callers see changes on the
 * objects they passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
    /// <summary>
    /// The class has no fields, so every method works only on its arguments, and several of them
    /// set properties on the OrderItem objects they are given.
    /// </summary>
    public static class OptimizeOrderListHelper
    {
        /// <summary>
        /// True when the ten-pack helper returns at least one article for the graph; Any stops at
        /// the first result.
        /// </summary>
        public static bool CanOptimizeOrderlist( ISolutionGraph solutionGraph, IProductService productService)
            => TenPackOptimizationHelper.GetArticlesForOptimizeOrderQuantity(solutionGraph, productService).Any();

        /// <summary>
        /// Single throws if no item or more than one item has originalMlfb. Except also removes
        /// duplicates among the remaining items, and the result lists those unchanged items first,
        /// then the split pair.
        /// </summary>
        public static IEnumerable<OrderListItem> ChangeOrderItemsWithPreferredPackagingUnit(
            IList<OrderListItem> orderItems, string originalMlfb, string preferredMlfb, int preferredPackagingUnit)
        {
            var item = orderItems.Single(o => o.Mlfb == originalMlfb);
            var orderListItemWithoutSingle = orderItems.Except(item.Yield());
            var changedArticles = ChangedArticlePreferredPackagingUnitSummarized(item, preferredMlfb, preferredPackagingUnit);
            return orderListItemWithoutSingle.Concat(changedArticles);
        }

        public static IEnumerable<OrderListItem> ChangedArticlePreferredPackagingUnitSummarized(OrderListItem oldOrderItem,
            string preferredMlfb, int preferredPackagingUnit)
        {
            // Integer division truncates: a quantity of 23 with a unit of 10 gives 2 packs and a
            // rest of 3, so the new items hold 20 under preferredMlfb and 3 under the old number.
            // Both items are returned even when one amount is 0, and a unit of 0 throws
            // DivideByZeroException.
            var all = oldOrderItem.OrderQuantity / preferredPackagingUnit;
            var rest = oldOrderItem.OrderQuantity % preferredPackagingUnit;
            var orderItemPreferredPackagingUnit = new OrderListItem(preferredMlfb, oldOrderItem.Ean, all * preferredPackagingUnit, 0, oldOrderItem.Uid, false, string.Empty);
            var orderItemRest = new OrderListItem(oldOrderItem.Mlfb, oldOrderItem.Ean,  rest, 0, oldOrderItem.Uid, false, string.Empty);

            return new List<OrderListItem> { orderItemPreferredPackagingUnit, orderItemRest };
        }
        
        /// <summary>
        /// Moves an item that is absorbed whole onto the preferred number by renaming its articles
        /// and its delta, if any, without touching any quantity.
        /// </summary>
        private static void ChangeArticlesMlfb(string mlfb, OrderItem orderItem)
        {
            // The delta's number is set once, also for an item with no articles.
            foreach (var article in orderItem.Articles)
            {
                article.Mlfb = mlfb;
            }

            if (null != orderItem.OrderDelta)
            {
                orderItem.OrderDelta.Mlfb = mlfb;
            }
        }

        /// <summary>
        /// Only items whose ArticleMlfb equals originalMlfb go to the summarized algorithm, which
        /// changes them in place; they come back together with any new split item, after the
        /// untouched items.
        /// </summary>
        public static IEnumerable<OrderItem> ChangeOrderItemsWithPreferredPackagingUnitSummarized(IList<OrderItem> orderItems, string originalMlfb, string preferredMlfb, int preferredPackagingUnit)
        {
            var orderItemsForChange = orderItems.Where(o => o.ArticleMlfb == originalMlfb).ToList();
            var orderItemWithoutOptions = orderItems.Except(orderItemsForChange);
            var changedArticles = ChangedArticlePreferredPackagingUnitSummarized(orderItemsForChange, preferredMlfb, preferredPackagingUnit);

            return orderItemWithoutOptions.Concat(changedArticles);
        }

        /// <summary>
        /// Unlike the summarized variant, this also gathers items already under preferredMlfb, so
        /// their quantity adds to the pack total before the type-based algorithm rebuilds the
        /// result.
        /// </summary>
        public static IEnumerable<OrderItem> ChangeOrderItemsWithPreferredPackagingUnit(IList<OrderItem> orderItems, string originalMlfb, string preferredMlfb, int preferredPackagingUnit)
        {
            var orderItemsForChange = orderItems.Where(o=> o.ArticleMlfb == originalMlfb || o.ArticleMlfb == preferredMlfb).ToList();
            var orderItemWithoutOptions = orderItems.Except(orderItemsForChange);
            var changedArticles = ChangedArticlePreferredPackagingUnit(orderItemsForChange, preferredMlfb, preferredPackagingUnit);

            return orderItemWithoutOptions.Concat(changedArticles);
        }
        
        /// <summary>
        /// Applies the item's delta to the union item's article list. A positive number appends
        /// that many new articles under the item's number, and a negative number removes articles
        /// from the end. For example, a Number of -3 with two articles left removes both and skips
        /// the third step because the list is empty; a Number of 0 changes nothing.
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
                    if (unionOrderItem.Articles.Any())
                    {
                        unionOrderItem.Articles.Remove(unionOrderItem.Articles.Last());
                    }
                }
            }
        }
        
        public static int? GetArticlePreferredPackagingUnit( IProductService productService, string mlfb)
        {
            // Check if an empty or null string was passed into the variable, if so return.
            if (string.IsNullOrEmpty(mlfb))
            {
                return null;
            }
            // Get the PackagingUnit [Loesemengeneinheit].
            var value = productService.GetArticlePropertyValue(mlfb, "PackagingUnit");

            // If the above property isn't filled then use a different fallback.
            if (value.IsNull)
            {
                value = productService.GetArticlePropertyValue(mlfb, "MinProposedOrderQuantity");
            }

            // If the second property check does not has a value return null
            if (value.IsNull)
            {
                return null;
            }

            return value.AsInt();
        }

        /// <summary>
        /// Sums signed quantities for one number. An OrderDelta, itself an Article, is tested first
        /// so that it contributes its Number rather than its ProposedOrderQuantity; any other
        /// article contributes its ProposedOrderQuantity. For example, an article with 5 and a
        /// delta of -2 give 3.
        /// </summary>
        public static int GetArticlesCount(IEnumerable<Article> articles, string mlfb)
        {
            var count = 0;
            foreach (var article in articles.Where(a => a.Mlfb == mlfb))
            {
                if (article is OrderDelta orderDelta)
                {
                    count += orderDelta.Number;
                }
                else if (article.ProposedOrderQuantity != 0)
                {
                    count += article.ProposedOrderQuantity;
                }
            }

            return count;
        }

        /// <summary>
        /// The filter is lazy, so the product service is queried once per graph article each time
        /// the result is enumerated.
        /// </summary>
        public static IEnumerable<Article> GetArticlesWithPreferredPackagingUnit(ISolutionGraph solutionGraph, IProductService productService)
        {
            return solutionGraph.GetIdentifiables<Article>().Where(a => productService.IsMemberOfArticleGroup(a.Mlfb, "PreferredPackagingUnit"));
        }
        
        /// <summary>
        /// Moves as many whole packs as the items' total allows onto preferredMlfb, consuming items
        /// in order and splitting the first item that does not fit completely. The input items are
        /// changed in place.
        /// </summary>
        public static IEnumerable<OrderItem> ChangedArticlePreferredPackagingUnitSummarized(IEnumerable<OrderItem> orderItems, string preferredMlfb, int preferredPackagingUnit)
        {
            var orderItemsList = orderItems.ToList();

            // DefaultIfEmpty makes an empty list sum to 0, and negative counts lower the sum even
            // though the loop skips those items. For example, counts of 7 and 8 with a unit of 10
            // give 15 / 10 = 1 pack, so 10 articles must move.
            var totalArticleCount = orderItemsList.Select(item => item.AllArticleCount).DefaultIfEmpty(0).Sum() / preferredPackagingUnit;
            var totalSingleToOptimizedArticleCount = preferredPackagingUnit * totalArticleCount;

            // Items with a device come first because true sorts above false in descending order,
            // so device items are absorbed whole before container-only items get split.
            var orderedOrderItems = orderItemsList.OrderByDescending(o => null != o.Device);
            var optimizedOrderItems = new List<OrderItem>();

            foreach (var orderItem in orderedOrderItems)
            {
                // if we have a negative article count, we shouldn't optimize it.
                if (orderItem.AllArticleCount < 0)
                {
                    continue;
                }

                // if we achieved the number for the optimization, abort the foreach.
                if (totalSingleToOptimizedArticleCount == 0)
                {
                    break;
                }

                // if we have a positive articles count left, but we still have packets left, optimize them.
                if (orderItem.AllArticleCount <= totalSingleToOptimizedArticleCount)
                {
                    // Continuing the example, the device item with 7 fits: 10 - 7 leaves 3 still
                    // to move, and the whole item is renamed.
                    totalSingleToOptimizedArticleCount -= orderItem.AllArticleCount;
                    orderItem.IsOptimized = true;
                    ChangeArticlesMlfb(preferredMlfb, orderItem);
                    continue;
                }

                // we need to change the ordered quantity and assign the change to the preferred mlfb.
                if (null != orderItem.OrderDelta)
                {
                    orderItem.OrderDelta.Number -= totalSingleToOptimizedArticleCount;
                }
                else
                {
                    orderItem.OrderDelta = new OrderDelta(orderItem.ArticleMlfb)
                    {
                        Number = -totalSingleToOptimizedArticleCount
                    };
                }

                var article = new Article(preferredMlfb)
                {
                    ProposedOrderQuantity = totalSingleToOptimizedArticleCount
                };

                var articles = new List<Article> { article };

                // The split-off item shares device, project, container and commercial data with
                // its source item, so it belongs to the same place in the order list.
                var orderItemOptimized = new OrderItem
                {
                    IsOptimized = true,
                    Articles = articles,
                    Device = orderItem.Device,
                    Project = orderItem.Project,
                    ArticleContainer = orderItem.ArticleContainer,
                    CommercialData = orderItem.CommercialData
                };
                
                optimizedOrderItems.Add(orderItemOptimized);

                // At most one item is ever split, because after this the next item with a
                // non-negative count reaches the break.
                totalSingleToOptimizedArticleCount = 0;
            }

            // Every input item, including skipped and fully absorbed ones, comes before the new
            // items.
            return orderItemsList.Concat<OrderItem>(optimizedOrderItems);
        }
        
        /// <summary>
        /// Matches in both directions, and a later matching pair overrides an earlier one. For
        /// example, with pairs (A, B) and (C, D), D gives C and A gives B, and a number found in no
        /// pair gives the null seed.
        /// </summary>
        public static string GetNewPossibleMlfbFromMappings(string originalMlfb, IEnumerable<KeyValuePair<string, string>> mlfbMappings)
        {
            return mlfbMappings.Aggregate<KeyValuePair<string, string>, string?>(null,
                (current, mapping) =>
                    mapping.Key == originalMlfb ? mapping.Value :
                    mapping.Value == originalMlfb ? mapping.Key :
                    current);
        }
        
        /// <summary>
        /// Looks the number up, in either direction, in the fixed mapping table held by the model's
        /// Mlfbs class.
        /// </summary>
        public static string GetOptimizeMlfb(string originalMlfb)
        {
            var mapping = Cyravex.Business.SelectionTool.Model.Mlfbs.MlfbMappingOptimizedOrderQuantityEt200Sp;
            return GetNewPossibleMlfbFromMappings(originalMlfb, mapping);
        }
        
        /// <summary>
        /// Device, project and container are each taken from the first item that has one,
        /// independently of each other. When a device exists it is set together with the project
        /// and no container is set; otherwise only the container is set. An empty list yields an
        /// item with an empty article list.
        /// </summary>
        public static OrderItem GetUnionArticlesOrderItem(IList<OrderItem> orderItems)
        {
            var device = orderItems.Select(item => item.Device).FirstOrDefault(d => null != d);
            var project = orderItems.Select(item => item.Project).FirstOrDefault(p => null != p);
            var container = orderItems.Select(item => item.ArticleContainer).FirstOrDefault(c => null != c);

            var newOrderItem = new OrderItem
            {
                Articles = new List<Article>()
            };

            if (null != device)
            {
                newOrderItem.Device = device;
                newOrderItem.Project = project;
            }
            else
            {
                newOrderItem.ArticleContainer = container;
            }
           
            // OrderByDescending on a bool puts items with articles first, so their articles are
            // added before the deltas of items without articles are applied.
            foreach (var orderItem in orderItems.OrderByDescending(o => o.Articles.Any()).ToList())
            {
                var articles = orderItem.Articles;
                // The same Article objects are added rather than copies. Each delta is applied
                // after its item's articles, so a negative delta can also remove articles added by
                // earlier items.
                newOrderItem.Articles.AddRange(articles);
                ChangeUnionOrderItemOrderDeltaArticles(orderItem, newOrderItem);
            }
            
            return newOrderItem;
        }
        
        /// <summary>
        /// Computes the pack count and the remainder over all gathered items, then lets the item
        /// mix choose how the result is rebuilt.
        /// </summary>
        private static IEnumerable<OrderItem> ChangedArticlePreferredPackagingUnit(IEnumerable<OrderItem> orderItems, string preferredMlfb, int preferredPackageUnit)
        {
            var orderItemsList = orderItems.ToList();
            var preferredArticle = orderItemsList.Where(article => article.ArticleMlfb == preferredMlfb).ToList();

            // Each preferred item counts as Articles.Count × AllArticleCount ×
            // MinProposedOrderQuantity; one article with a count of 1 and a minimum of 10 gives
            // 10.
            var toOptimizePreferredArticleCount = preferredArticle.Select(article => article.Articles.Count * article.AllArticleCount * article.MinProposedOrderQuantity).Sum();
            var toOptimizeNoPreferredArticleCount = orderItemsList.Except(preferredArticle).Select(item => item.AllArticleCount).DefaultIfEmpty(0).Sum() + toOptimizePreferredArticleCount;
            // For example, other items with 13 and 9 and no preferred items, with a unit of 10:
            // the total is 22, giving 2 packs that cover 20 and 2 singles left over.
            var optimizedArticleCount = toOptimizeNoPreferredArticleCount / preferredPackageUnit;
            var optimizedPackaging = preferredPackageUnit * optimizedArticleCount;

            var singleArticleCount = toOptimizeNoPreferredArticleCount - optimizedPackaging;

            return GetOptimizationType(orderItemsList) switch
            {
                // "Nur gegerätete Anteile": Wird in jedem Gerät auf die bevorzugte Einheit gerundet und an die nicht gerätete Menge wird nichts verändert
                OptimizationType.Device => GetOptimizedArticlesDevice(orderItemsList, preferredMlfb, optimizedArticleCount, singleArticleCount, preferredPackageUnit),
                // "nur ungeräterte Anteile": Wird die bevorzugte Einheit gerundet und die gerätete Menge bleibt unverändert
                OptimizationType.Singles => GetOptimizedArticlesSingles(orderItemsList, preferredMlfb, optimizedArticleCount, singleArticleCount, preferredPackageUnit),
                // "gerätete und ungerätete": Rundet auf bevorzugte Einheit                                               
                OptimizationType.Mixed => GetOptimizedArticlesMixed(orderItemsList, preferredMlfb, optimizedArticleCount, singleArticleCount, preferredPackageUnit), 
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// The result keeps non-preferred items without a container unchanged and adds a new
        /// SingleArticles item with the remainder. When at least one pack results, it also adds a
        /// new OptimizedArticles item and every device item. Input items with a container but no
        /// device never appear in the result.
        /// </summary>
        private static IEnumerable<OrderItem> GetOptimizedArticlesMixed(List<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleArticleCount,
            int packageUnit)
        {
            var items = new List<OrderItem>();

            // Check for non preferred articles.
            var notPreferedArticles = itemList.Where(a => a.ArticleMlfb != preferredMlfb).ToList();
            var firstNotPreferedArticle = notPreferedArticles.FirstOrDefault();

            var notContainerItems = notPreferedArticles.Where(item => item.ArticleContainer == null).ToList();
            items.AddRange(notContainerItems);

            // Create the new OrderItem for the optimization of not preferred unit articles, these will be summarized.
            if (firstNotPreferedArticle != null)
            {
                // This item is added whenever any non-preferred item exists, even when
                // singleArticleCount is 0.
                var combinedOrderItem = CreateOptimizedOrderItem(
                    firstNotPreferedArticle.ArticleMlfb,
                    singleArticleCount,
                    "SingleArticles",
                    new Tuple<int, int, int, int>(0, singleArticleCount, 1, singleArticleCount));

                items.Add(combinedOrderItem);
            }

            // Create a new OrderItem for the optimization of preferred unit articles, it will only be created if the articles count is grater than 0
            if (optimizedArticleCount > 0)
            {
                // The article holds the pack count while the tuple holds article counts: 2 packs
                // of 10 give a quantity of 2 and (0, 20, 10, 20).
                var optimizedOrderItem = CreateOptimizedOrderItem(
                    preferredMlfb,
                    optimizedArticleCount,
                    "OptimizedArticles",
                    new Tuple<int, int, int, int>(0, packageUnit * optimizedArticleCount, packageUnit, packageUnit * optimizedArticleCount));

                items.Add(optimizedOrderItem);
            }

            // Add all devices that are preferred unit articles to the items.
            if (optimizedArticleCount <= 0)
            {
                return items;
            }

            // Select runs lazily inside AddRange below and before the Where filter, so every
            // device item gets the new OptimizedDatas and flag, including one added above.
            // Contains then stops those items from being added twice.
            var deviceItems = itemList.Where(item => item.Device != null)
                .Select(item =>
                {
                    item.OptimizedDatas = new Tuple<int, int, int, int>(item.ArticleCount, 0, 1, 0);
                    item.IsOptimized = true;
                    return item;
                });

            items.AddRange(deviceItems.Where(item => !notContainerItems.Contains(item)));

            return items;
        }

        /// <summary>
        /// Builds a flagged item with one article and a new container of the given type; callers
        /// set the device, project and commercial data afterwards when they need them.
        /// </summary>
        private static OrderItem CreateOptimizedOrderItem(string mlfb, int proposedOrderQuantity, string containerType, Tuple<int, int, int, int> data)
        {
            var article = new Article(mlfb) { ProposedOrderQuantity = proposedOrderQuantity };
            var container = new ArticleContainer(containerType);

            var orderItem = new OrderItem
            {
                IsOptimized = true,
                Articles = new List<Article> { article },
                ArticleContainer = container,
                OptimizedDatas = data
            };

            return orderItem;
        }

        /// <summary>
        /// Returns only new items, never the input items: a remainder item when at least one single
        /// is left, and a pack item when packs exist. Both take device, project, container and
        /// commercial data from the first input item.
        /// </summary>
        private static IEnumerable<OrderItem> GetOptimizedArticlesSingles(List<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleCount, int packageUnit)
        {
            if (!itemList.Any())
            {
                return Enumerable.Empty<OrderItem>();
            }
            
            var tempItem = itemList.FirstOrDefault();
            
            if(tempItem == null)
            {
                return Enumerable.Empty<OrderItem>();
            }
            var newItems = new List<OrderItem>(); 
            
            if (singleCount >= 1)
            {
                newItems.AddRange(CreateSingleItemForSingles(itemList, preferredMlfb, optimizedArticleCount,
                    singleCount, tempItem));
            }

            if (optimizedArticleCount <= 0)
            {
                return newItems;
            }

            var orderItemOptimizedAll = CreateOptimizedOrderItem(
                preferredMlfb,
                optimizedArticleCount,
                "OptimizedArticles",
                new Tuple<int, int, int, int>(0, packageUnit * optimizedArticleCount, packageUnit, packageUnit * optimizedArticleCount));

            // Setting the container here replaces the new OptimizedArticles container made by
            // CreateOptimizedOrderItem with the first item's container, which may be null.
            orderItemOptimizedAll.Device = tempItem.Device;
            orderItemOptimizedAll.Project = tempItem.Project;
            orderItemOptimizedAll.ArticleContainer = tempItem.ArticleContainer;
            orderItemOptimizedAll.CommercialData = tempItem.CommercialData;
   
            newItems.Add(orderItemOptimizedAll);

            return newItems;
        }

        /// <summary>
        /// The article takes the number of the first item not under preferredMlfb; when every item
        /// is preferred, no remainder item is made.
        /// </summary>
        private static IEnumerable<OrderItem> CreateSingleItemForSingles(IEnumerable<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleCount, OrderItem tempItem)
        {
            var firstItem = itemList.FirstOrDefault(a => a.ArticleMlfb != preferredMlfb);

            if(firstItem == null)
            {
                return Enumerable.Empty<OrderItem>();
            }

            // The article quantity here is the single count, which is also kept in
            // OptimizedDatas.
            var article = new Article(firstItem.ArticleMlfb) { ProposedOrderQuantity = singleCount };
            var singleItemOrder = new OrderItem()
            {
                IsOptimized = true,
                Articles = new List<Article> { article },
                Device = tempItem.Device,
                Project = tempItem.Project,
                ArticleContainer = tempItem.ArticleContainer,
                CommercialData = tempItem.CommercialData,
                OptimizedDatas = new Tuple<int, int, int, int>(0, singleCount, 1, singleCount)
            };
            return Enumerable.Repeat(singleItemOrder, 1);
        }

        /// <summary>
        /// With no whole pack the input list itself is returned unchanged. Otherwise the result is
        /// the remainder item, if any, followed by the pack items.
        /// </summary>
        private static IEnumerable<OrderItem> GetOptimizedArticlesDevice(List<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int singleArticleCount, int packagingUnit)
        {
            // If there are no articles to optimize just return and do nothing.
            if (optimizedArticleCount < 1)
            {
                return itemList;
            }

            if (!itemList.Any())
            {
                return itemList;
            }

            var newItems = new List<OrderItem>();

            if (singleArticleCount >= 1)
            {
                newItems.AddRange(CreateSingleItemForDevice(itemList, optimizedArticleCount, singleArticleCount));
            }
            
            newItems.AddRange(CreateOptimizedItemsForDevice(itemList, preferredMlfb, optimizedArticleCount, packagingUnit));
            
            return newItems;
        }
        
        /// <summary>
        /// With one input item, a new preferred item takes that item's device context and the
        /// prebuilt optimizedOrderItem is left unused. With several items, the prebuilt container
        /// item is returned along with every input item, each marked with (ArticleCount, 0, 0, 0).
        /// </summary>
        private static IEnumerable<OrderItem> CreateOptimizedItemsForDevice(IReadOnlyCollection<OrderItem> itemList, string preferredMlfb, int optimizedArticleCount, int packagingUnit)
        {
            var orderItems = new List<OrderItem>();
            var optimizedOrderItem = CreateOptimizedOrderItem(
                preferredMlfb,
                optimizedArticleCount,
                "OptimizedArticles",
                new Tuple<int, int, int, int>(0, packagingUnit * optimizedArticleCount, packagingUnit, packagingUnit * optimizedArticleCount));
                
            // For example, one device item with 20 articles and a unit of 10 gives 2 packs and no
            // remainder, so the result holds only the new item with a quantity of 2 and not the
            // original item.
            if (itemList.Count <= 1)
            {
                var tempItem = itemList.FirstOrDefault();
                if(tempItem == null)
                {
                    return orderItems;
                }
                
                var article = new Article(preferredMlfb) { ProposedOrderQuantity = optimizedArticleCount };
                var newItem = new OrderItem()
                {
                    IsOptimized = true,
                    Articles = new List<Article> { article },
                    Device = tempItem.Device,
                    Project = tempItem.Project,
                    ArticleContainer = tempItem.ArticleContainer,
                    CommercialData = tempItem.CommercialData,
                    OptimizedDatas = new Tuple<int, int, int, int>(0, packagingUnit * optimizedArticleCount, packagingUnit, packagingUnit * optimizedArticleCount)
                };
                orderItems.Add(newItem);
            }else
            {
                orderItems.Add(optimizedOrderItem);
                
                var deviceItems = itemList
                    .Select(item =>
                    {
                        item.OptimizedDatas = new Tuple<int, int, int, int>(item.ArticleCount, 0, 0, 0);
                        item.IsOptimized = true;
                        return item;
                    });
                
                orderItems.AddRange(deviceItems);
            }
            return orderItems;
        }
        
        /// <summary>
        /// With several items, the remainder becomes a new OptimizedArticles container item under
        /// the first item's number. With one item, that item itself is flagged and returned; for
        /// example, 23 articles with a unit of 10 give the tuple (23, 3, 1, 3).
        /// </summary>
        private static IEnumerable<OrderItem> CreateSingleItemForDevice(IReadOnlyCollection<OrderItem> itemList, int optimizedArticleCount, int singleArticleCount)
        {
            var tempItem = itemList.FirstOrDefault();
            if (tempItem == null)
            {
                return Enumerable.Empty<OrderItem>();
            }

            if (itemList.Count > 1)
            {
                return Enumerable.Repeat(CreateOptimizedOrderItem(
                    tempItem.ArticleMlfb,
                    singleArticleCount,
                    "OptimizedArticles",
                    new Tuple<int, int, int, int>(0, singleArticleCount, 1, singleArticleCount)), 1);
            }
            tempItem.OptimizedDatas = new Tuple<int, int, int, int>(tempItem.AllArticleCount, singleArticleCount, 1, singleArticleCount);
            tempItem.IsOptimized = true;
            
            return Enumerable.Repeat(tempItem, 1);
        }

        /// <summary>
        /// Mixed when items have both containers and devices. Device when no item has a container,
        /// which includes an empty list. Singles when containers exist but no device does.
        /// </summary>
        private static OptimizationType GetOptimizationType(List<OrderItem> deviceOrderedOrderItems)
        {
            var containerItems = deviceOrderedOrderItems.Any(item => item.ArticleContainer != null);
            var deviceItems = deviceOrderedOrderItems.Any(item => item.Device != null);

            return containerItems && deviceItems
                ? OptimizationType.Mixed
                : !containerItems
                    ? OptimizationType.Device
                    : OptimizationType.Singles;
        }
    }
}
