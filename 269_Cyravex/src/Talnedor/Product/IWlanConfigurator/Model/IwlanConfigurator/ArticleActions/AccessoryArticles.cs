/*
 * Gathers the accessory page's orderable articles as pairs of article number and quantity, but
 * only while that page is visible. It walks six accessory lists in a fixed sequence: cable, small
 * part, RCOAX, power supply, plugs and SFP. Each list is read by the same per-list routine.
 * Because every method uses yield, the lists are read only as the caller enumerates the result.
 */
using System;
using System.Collections.Generic;

using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.ArticleActions
{
    internal sealed class AccessoryArticles : IArticleAction
    {
        public IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            var accessoryPage = UserSelectionStructureHelper.GetPage(model, "AccessoryPage");
            // A hidden page yields nothing, even if its lists still hold selections.
            if (!accessoryPage.Visible)
            {
                yield break;
            }

            // The order of these loops sets the order of the pairs in the output.
            foreach (var article in GetArticlesForArticleList(model, IwlanStructureHelper.GetCableAccessoryListFromPage(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForArticleList(model,
                         IwlanStructureHelper.GetSmallPartAccessoryListFromPage(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForArticleList(model,
                         IwlanStructureHelper.GetRcoaxAccessoryListFromPage(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForArticleList(model,
                         IwlanStructureHelper.GetPowerSupplyAccessoryListFromPage(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForArticleList(model, IwlanStructureHelper.GetPlugsListFromPage(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForArticleList(model, IwlanStructureHelper.GetSfpAccessoryListFromPage(model)))
            {
                yield return article;
            }
        }

        /// <summary>
        /// Skips a hidden list, then walks its children in the order GetOrderedChildren returns
        /// them. An element yields a pair only when HasArticles accepts it. Equal article numbers
        /// in different elements are yielded separately and not merged.
        /// </summary>
        private static IEnumerable<Tuple<string, int>> GetArticlesForArticleList(IGraph model,
            UserSelectionConfiguratorList articleList)
        {
            if (!articleList.Visible)
            {
                yield break;
            }

            var articles = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList);
            foreach (var listElement in articles)
            {
                var mlfbOption = IwlanStructureHelper.GetArticleMlfbOption(model, listElement);
                var countOption = IwlanStructureHelper.GetArticleCountOption(model, listElement);
                if (!HasArticles(mlfbOption, countOption))
                {
                    continue;
                }

                yield return Tuple.Create(mlfbOption.Value, countOption.Value);
            }
        }

        private static bool HasArticles(UserSelectionConfiguratorOptionalString mlfbOption,
            UserSelectionConfiguratorOptionalInt countOption)
        {
            // Both options must be visible and have values, and the count must be positive. A
            // count of 0 or a hidden count option drops the element.
            return mlfbOption.Visible && mlfbOption.HasValue &&
                   countOption.Visible && countOption.HasValue &&
                   countOption.Value > 0;
        }
    }
}
