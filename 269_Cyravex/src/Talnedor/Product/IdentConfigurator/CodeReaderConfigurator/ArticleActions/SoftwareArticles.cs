/*
 * Lazily yields software order lines from three lists in a fixed order (text, then verification,
 * then pattern), each through the ordered-list helper. Nothing is yielded while the system page is
 * visible is false, that is, while the system page is hidden.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.ArticleActions
{
    internal class SoftwareArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(Graph.IGraph model)
        {
            var systemPage = UserSelectionStructureHelper.GetPage(model, "SystemPage");

            // The mobile reader action shares this SystemPage visibility check, so hiding that
            // page removes the entries of both actions.
            if (!systemPage.Visible)
            {
                yield break;
            }

            //Software
            foreach (var article in GetArticlesForOrderedArticleList(model,
                     CodeReaderStructureHelper.GetSoftwareTextList(model)))
            {
                yield return article;
            }

            // Entries from later lists follow the earlier ones. Nothing here removes duplicates
            // across lists, so an article found in two lists appears twice.
            foreach (var article in GetArticlesForOrderedArticleList(model,
                     CodeReaderStructureHelper.GetSoftwareVerificationList(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForOrderedArticleList(model,
                     CodeReaderStructureHelper.GetSoftwarePatternList(model)))
            {
                yield return article;
            }
        }
    }
}
