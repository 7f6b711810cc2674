/*
 * Yields at most one order line, the mobile reader with its selected count, and only while the
 * system page is visible.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.ArticleActions
{
    internal class MobileReaderArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(Graph.IGraph model)
        {
            var systemPage = UserSelectionStructureHelper.GetPage(model, "SystemPage");

            if (!systemPage.Visible)
            {
                yield break;
            }

            // Mobile Reader
            var mobileReaderMlfbOption = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);
            var mobileReaderCountOption = CodeReaderStructureHelper.GetMobileReaderCountOption(model);

            // Both the article option and the count option must pass HasArticlesWithValues. If
            // they do not, nothing is yielded.
            if (HasArticlesWithValues(mobileReaderMlfbOption, mobileReaderCountOption))
            {
                yield return Tuple.Create(mobileReaderMlfbOption.Value, mobileReaderCountOption.Value);
            }
        }
    }
}
