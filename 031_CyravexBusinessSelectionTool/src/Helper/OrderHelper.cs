/*
 * Turns article counts from a solution graph into order quantities, using product properties that
 * IProductService looks up by mlfb: minimum proposed order quantity, packaging unit and price
 * quantity unit. GetSummerizedArticles drives the main path. It groups the graph's articles by
 * mlfb and finds the order deltas attached to each article's container or parent device. It then
 * adds their sums to the proposed quantities and converts the total into packs. The other public
 * methods compute single export quantities, pieces and orderable articles under a node, and the
 * class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Exceptions;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static class OrderHelper
    {
        /// <summary>
        /// Rounds by price quantity unit. For "M" the count is only raised to the minimum. For "PK"
        /// it becomes whole packs, so 25 with a packaging unit of 10 gives 3. For any other unit it
        /// is rounded up to a multiple of the minimum.
        /// </summary>
        public static int CalculateExportQuantity(IProductService productService, string mlfb, int articleCount)
        {
            // A count of zero returns before any product property is read.
            if(0 == articleCount)
            {
                return 0;
            }

            var orderQuantityDefaultValue = GetMinProposedOrderQuantityValue(productService, mlfb);
            var orderQuantityUnit = GetOrderQuantityUnit(productService, mlfb);
            if("M" == orderQuantityUnit)
            {
                return Math.Max(articleCount, orderQuantityDefaultValue);
            }

            if("PK" == orderQuantityUnit)
            {
                var packageUnit = GetPackageUnit(productService, mlfb);
                return DivideAndRoundUp(articleCount, packageUnit);
            }

            return RoundUpToMultipleOf(articleCount, orderQuantityDefaultValue);
        }

        /// <summary>
        /// Multiplies an export quantity by the packaging unit, so 3 packs of 10 give 30. For the
        /// units "M", "Unknown" and "SZ" it returns null.
        /// </summary>
        public static int? CalculatePieces(IProductService productService, string mlfb, int exportQuantity)
        {
            var orderQuantityUnit = GetOrderQuantityUnit(productService, mlfb);
            if(new[] {"M", "Unknown", "SZ"}.Contains(orderQuantityUnit))
            {
                return null;
            }

            var packageUnit = GetPackageUnit(productService, mlfb);
            return exportQuantity * packageUnit;
        }

        /// <summary>
        /// Integer ceiling through double division, so 25 / 10 yields 3 rather than 2.
        /// </summary>
        private static int DivideAndRoundUp(int dividend, int divisor)
        {
            return (int)Math.Ceiling((double)dividend / divisor);
        }

        /// <summary>
        /// Adds orderDeltaCount to the summed proposed quantities. A total below the minimum
        /// returns the minimum itself, without dividing by the packaging unit. Otherwise the total
        /// becomes packs: 18 + 4 = 22 with minimum 1 and unit 10 gives 3.
        /// </summary>
        private static int GetArticlePackCount(IProductService productService, string mlfb, IEnumerable<Article> articles, int orderDeltaCount)
        {
            // An empty mlfb yields 0 before GetPackageUnit could throw for it.
            if(string.IsNullOrEmpty(mlfb))
            {
                return 0;
            }

            var packageUnit = GetPackageUnit(productService, mlfb);
            var articlesCount = articles.Sum(article => article.ProposedOrderQuantity) + orderDeltaCount;
            var orderQuantityDefaultValue = GetMinProposedOrderQuantityValue(productService, mlfb);
            return (int)Math.Ceiling(articlesCount < orderQuantityDefaultValue ? orderQuantityDefaultValue : (double)articlesCount / packageUnit);
        }

        /// <summary>
        /// Falls back to 1 when the service or mlfb is missing or the product has no
        /// MinProposedOrderQuantity value.
        /// </summary>
        public static int GetMinProposedOrderQuantityValue(IProductService productService, string mlfb)
        {
            if(null == productService)
            {
                return 1;
            }

            if(string.IsNullOrEmpty(mlfb))
            {
                return 1;
            }

            var orderQuantityMin = productService.GetArticlePropertyValue(mlfb, "MinProposedOrderQuantity");
            if(!orderQuantityMin.IsNull)
            {
                return orderQuantityMin.AsInt();
            }

            return 1;
        }

        /// <summary>
        /// Maps each article to the order delta with the same mlfb. The delta comes from the
        /// article's container if it has one, else from its parent Device, and articles with
        /// neither are skipped. When resultWithoutNonOrderDeltaRelation is true, articles without a
        /// matching delta are left out; when it is false they map to null.
        /// </summary>
        public static Dictionary<Article, OrderDelta> GetOrderDeltas(ISolutionGraph graph, IEnumerable<Article> articles, bool resultWithoutNonOrderDeltaRelation = true)
        {
            if(null == graph)
            {
                return new Dictionary<Article, OrderDelta>();
            }

            if(null == articles || !articles.Any())
            {
                return new Dictionary<Article, OrderDelta>();
            }

            var result = new Dictionary<Article, OrderDelta>();
            foreach(var article in articles)
            {
                var addOnArticleContainer = article.GetArticleContainer(graph);
                OrderDelta orderDelta;
                if(null != addOnArticleContainer)
                {
                    var orderDeltas = graph.GetOrderDeltas(addOnArticleContainer);
                    orderDelta = GetSuitableOrderDelta(article, orderDeltas);
                }
                else
                {
                    var device = graph.GetParent<Device>(article);
                    if(null == device)
                    {
                        continue;
                    }

                    var orderDeltas = graph.GetOrderDeltas(device);
                    orderDelta = GetSuitableOrderDelta(article, orderDeltas);
                }

                if(resultWithoutNonOrderDeltaRelation && null == orderDelta)
                {
                    continue;
                }

                // Dictionary.Add throws on a repeated key, so each article may appear only once in
                // the input.
                result.Add(article, orderDelta);
            }

            return result;
        }

        public static string GetOrderQuantityUnit(IProductService productService, string mlfb)
        {
            // A product without a PriceQuantityUnit value is treated as "ST".
            var orderQuantityUnitString = productService.GetArticlePropertyValue(mlfb, "PriceQuantityUnit");
            return orderQuantityUnitString.IsNull ? "ST" : orderQuantityUnitString.AsString();
        }

        public static IEnumerable<Article> GetOrderableArticles<T>(ISolutionGraph graph, Identifiable parent) where T : Article
        {
            if(null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if(null == parent)
            {
                throw new ArgumentNullException("parent");
            }

            // The edge filter keeps the breadth-first walk from following any edge whose source is
            // a NetworkInterface, so articles reached only past an interface are not returned.
            var outgoing = Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, parent, (edge) => !(((IEdge<INode>)edge).Source is NetworkInterface));
            // Keeps articles of type T that are marked IsOrder and whose Type is not "OrderDelta".
            // ToList materialises the result so the search runs only once.
            return outgoing.OfType<T>().Where(article => "OrderDelta" != article.Type && article.IsOrder).ToList();
        }

        /// <summary>
        /// Unlike the minimum lookup, a missing service or mlfb throws here. Only an absent
        /// PackagingUnit value falls back to 1.
        /// </summary>
        public static int GetPackageUnit(IProductService productService, string mlfb)
        {
            if(null == productService)
            {
                throw new BusinessModelException("product service not set.");
            }

            if(string.IsNullOrEmpty(mlfb))
            {
                throw new BusinessModelException("mlfb not set.");
            }

            var packageUnitString = productService.GetArticlePropertyValue(mlfb, "PackagingUnit");
            return packageUnitString.IsNull ? 1 : packageUnitString.AsInt();
        }

        public static OrderDelta GetSuitableOrderDelta(IArticle article, IEnumerable<OrderDelta> orderDeltas)
        {
            if(null == article)
            {
                return null;
            }

            // Reuses a list argument as it is, so the sequence is not enumerated twice by Any and
            // FirstOrDefault.
            var deltaMlfbComparisons = orderDeltas as List<OrderDelta> ?? orderDeltas.ToList();
            if(deltaMlfbComparisons.Any())
            {
                // Returns the first delta whose Mlfb equals the article's, or null when none
                // matches.
                return deltaMlfbComparisons.FirstOrDefault(orderDelta => orderDelta.Mlfb == article.Mlfb);
            }

            return null;
        }

        public static Dictionary<string, int> GetSummerizedArticles(IProductService productService, ISolutionGraph graph)
        {
            // Order deltas are articles in the graph themselves, so they are excluded before
            // grouping.
            var articles = graph.GetIdentifiables<Article>().Where(article => !(article is OrderDelta));
            var orderCounts = new Dictionary<string, int>();
            var grouped = articles.GroupBy(article => article.Mlfb);
            foreach(var grouping in grouped)
            {
                // Articles without an mlfb are not counted. An empty mlfb still gets an entry,
                // with the value 0.
                if(null == grouping.Key)
                {
                    continue;
                }

                // Distinct makes the same delta, reached from several articles of the group, count
                // once.
                var deltaSum = SumOrderDelta(GetOrderDeltas(graph, grouping.ToList()).Select(item => item.Value).Distinct().ToArray());
                var articlesCount = GetArticlePackCount(productService, grouping.Key, grouping.ToList(), deltaSum);
                orderCounts.Add(grouping.Key, articlesCount);
            }

            return orderCounts;
        }

        /// <summary>
        /// Rounds up to the next multiple, so 7 and 5 give 2 * 5 = 10.
        /// </summary>
        private static int RoundUpToMultipleOf(int value, int multiplier)
        {
            return DivideAndRoundUp(value, multiplier) * multiplier;
        }

        /// <summary>
        /// Adds Number and NumberAuto of every delta. A null or empty array gives 0.
        /// </summary>
        public static int SumOrderDelta(params OrderDelta[] orderDeltas)
        {
            return null == orderDeltas || !orderDeltas.Any() ? 0 : orderDeltas.Sum(orderDelta => orderDelta.Number + orderDelta.NumberAuto);
        }
    }
}
