/*
 * Brings a device's order-only articles in line with a list of order numbers, where each repeat of
 * a number counts as one unit. UpdateArticles trims or removes existing articles whose quantity
 * exceeds the list or that the list does not name. It then passes the remaining shortfall to
 * AddArticlesToDevice. Order numbers with network ports become one article per unit, so each gets
 * its own interfaces and ports. Any other number is kept as a single article with a quantity.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static class UpdateArticlesHelper
    {
        private static void AddArticlesToDevice(IProductService productService, ISolutionGraph solutionGraph, Device device,
            IEnumerable<string> mlfbsToAdd)
        {
            // The existing articles are captured before anything is added. This is enough because
            // grouping visits each order number only once.
            var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).ToList();
            foreach (var mlfbGroup in mlfbsToAdd.GroupBy(mlfb => mlfb))
            {
                // Any order number whose product has networked interfaces gets one new article per
                // occurrence, each with its own interfaces and ports and no quantity set.
                if (productService.GetNetworkInterfacesWithNetworkPorts(mlfbGroup.Key).Any())
                {
                    foreach (var article in Enumerable.Repeat(mlfbGroup.Key, mlfbGroup.Count())
                        .Select(mlfb => SolutionProductHelper.CreateArticle(mlfb, productService, device.DeviceTypeId)))
                    {
                        article.IsOrder = device.IsOrder;
                        device.Add(article, solutionGraph);
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, solutionGraph, productService);
                    }
                    continue;
                }

                // Otherwise the first existing article with the same number absorbs the count; for
                // example, an existing quantity of 2 plus three occurrences gives 5.
                var currentArticle = articles.FirstOrDefault(article => article.Mlfb == mlfbGroup.Key);
                if (null == currentArticle)
                {
                    var newArticle = SolutionProductHelper.CreateArticle(mlfbGroup.Key, productService, device.DeviceTypeId);
                    newArticle.IsOrder = device.IsOrder;
                    device.Add(newArticle, solutionGraph);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newArticle, solutionGraph, productService);
                    newArticle.ProposedOrderQuantity = mlfbGroup.Count();
                    continue;
                }
                currentArticle.ProposedOrderQuantity = currentArticle.ProposedOrderQuantity + mlfbGroup.Count();
            }
        }

        public static void UpdateArticles(ISolutionGraph solutionGraph, IProductService productService, Device device,
            IEnumerable<string> mlfbsToAdd)
        {
            // Nothing is kept aside, so every order-only article takes part in the reconciliation.
            UpdateArticles(solutionGraph, productService, device, mlfbsToAdd, Enumerable.Empty<string>());
        }

        public static void UpdateArticles(ISolutionGraph solutionGraph, IProductService productService, Device device,
            IEnumerable<string> mlfbsToAdd, IEnumerable<string> mlfbsToKeep)
        {
            // Articles whose number is in the keep set are left out of the reconciliation, so they
            // are never trimmed or removed.
            var toKeep = new HashSet<string>(mlfbsToKeep);
            var originalArticles =
                device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(a => !toKeep.Contains(a.Mlfb)).ToList();

            // Counts requested units per order number; for example, ["A","A","B"] gives A=2 and
            // B=1.
            var toAdd = mlfbsToAdd.GroupBy(x => x).ToDictionary(x => x.Key, x => x.Count());
            foreach (var article in originalArticles)
            {
                var originalProductQuantity = article.ProposedOrderQuantity;
                // Quantity is capped at the requested count, and the remainder drops by the
                // original quantity. For example, two articles "A" with quantity 1 each and one
                // "A" requested: the first keeps 1 and leaves 0, while the second is capped to 0
                // and leaves -1, so the second is removed.
                if (toAdd.ContainsKey(article.Mlfb))
                {
                    if(article.ProposedOrderQuantity > toAdd[article.Mlfb])
                    {
                        article.ProposedOrderQuantity = toAdd[article.Mlfb];
                    }
                    toAdd[article.Mlfb] -= originalProductQuantity;
                }
                else
                {
                    // Articles not requested at all get -1 so that the removal check below drops
                    // them.
                    article.ProposedOrderQuantity = -1;
                }
                // Articles with a quantity below 1 are removed from the graph, but only if they
                // are still in it.
                if (solutionGraph.ExistsIdentifiable(article) && article.ProposedOrderQuantity < 1)
                {
                    solutionGraph.Remove(article);
                }
            }

            // Only positive remainders are added, each repeated as many times as it is short; for
            // example, A=1 remaining becomes one "A".
            var articlesToAdd = toAdd
                .Where(kvp => kvp.Value > 0)
                .SelectMany(kvp => Enumerable.Repeat(kvp.Key, kvp.Value));

            AddArticlesToDevice(productService, solutionGraph, device, articlesToAdd);
        }
    }
}
