/*
 * Yields the articles of the connection cable group, or nothing while the connection page is
 * hidden; the group comes from CommonStructureHelper and is expanded by the base helper
 * GetArticlesForCableGroup.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.ArticleActions
{
    internal class ConnectionPageArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            // This check runs at the first step of enumeration, not when GetArticles is called.
            var isConnectionPageVisible = UserSelectionStructureHelper.GetPage(model, "ConnectionPage").Visible;
            if (!isConnectionPageVisible)
            {
                yield break;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetConnectionCableGroup(model)))
            {
                yield return article;
            }
        }
    }
}
