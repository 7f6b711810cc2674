/*
 * Adds, resizes or removes order-list articles created by the rules, keyed by mlfb within the
 * article container named SingleArticles. An article matches only when its mlfb is equal and its
 * CreatedByAutoRule property is truthy, so articles without that property are never changed here.
 * AdjustAccessoryCount updates an existing matching line or, for a positive count, creates one
 * first; a count of zero removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers
{
    public class OrderListAccessoriesUpdater : IOrderListAccessoriesUpdater
    {
        public void AdjustAccessoryCount(string mlfb, int totalRequiredCount, ISolutionGraph graph)
        {
            // An existing auto line takes the new count even when it is 0, which UpdateQuantity
            // then turns into a removal.
            if (OrderListContains(mlfb, graph))
            {
                UpdateQuantity(mlfb, totalRequiredCount, graph);
                return;
            }

            // A missing line is created only for a positive count, so a request of 0 or less with
            // nothing present changes nothing.
            if (totalRequiredCount > 0)
            {
                AddArticle(mlfb, graph);
                UpdateQuantity(mlfb, totalRequiredCount, graph);
            }
        }
        
        private static bool OrderListContains(string mlfb, ISolutionGraph graph) 
            => GetAddedAccessories(mlfb, graph).Any();

        private static IEnumerable<Article> GetAddedAccessories(string mlfb, ISolutionGraph graph)
        {
            var articleContainer = GetArticleContainer(graph);
            // Without the container there can be no auto articles, so an empty sequence is
            // returned.
            if (null == articleContainer)
            {
                return Array.Empty<Article>();
            }

            var articles = graph.GetArticles<Article>(articleContainer);

            return articles
                       .Where(a => a.Mlfb == mlfb && IsCreatedByAutoRule(a));
        }

        private static void UpdateQuantity(string mlfb, int totalRequiredCount, ISolutionGraph graph)
        {
            // First throws if no auto article with this mlfb is present; only the first match gets
            // the quantity.
            GetAddedAccessories(mlfb, graph).First().ProposedOrderQuantity = totalRequiredCount;
            // A count of 0 is written to the article and then every matching auto article with
            // this mlfb is removed, not only the first one.
            if (totalRequiredCount == 0)
            {
                RemoveArticle(mlfb, graph);
            }
        }

        private static bool IsCreatedByAutoRule(Cyravex.Business.Model.IArticle article)
            => article.GetProperty("CreatedByAutoRule").IsTruthy();

        private static void AddArticle(string mlfb, ISolutionGraph graph)
        {
            var article = SolutionFactory.CreateArticle(mlfb);
            article.IsOrder = true;
            // This flag is what GetAddedAccessories and RemoveArticle filter on; without it the
            // new article would not be found again for updates or removal.
            article.SetProperty("CreatedByAutoRule", true, true);
            var articleContainer = GetOrCreateArticleContainer(graph);
            ArticleContainerHelper.AddArticles(graph, articleContainer, new[] { article });
        }
        
        private static void RemoveArticle(string mlfb, ISolutionGraph graph)
        {
            ArticleContainer articleContainer = GetArticleContainer(graph);
            if (null == articleContainer)
            {
                return;
            }

            IEnumerable<Article> articles = graph.GetArticles<Article>(articleContainer);
            var foundArticles = articles.Where(a => a.Mlfb == mlfb && IsCreatedByAutoRule(a));
            graph.Remove(foundArticles);
        }
        
        private static ArticleContainer GetArticleContainer(ISolutionGraph graph)
            => graph.GetArticleContainer("SingleArticles");

        private static ArticleContainer GetOrCreateArticleContainer(ISolutionGraph graph)
            => graph.GetArticleContainer("SingleArticles") ?? SolutionFactory.CreateArticleContainer("SingleArticles");

    }
}
