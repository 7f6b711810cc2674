/*
 * Yields article numbers with their quantities for the communication module part of the order, and
 * none while the communication page is hidden. The module, connection block and front connector
 * options and the module accessory list are found in the model through CommonStructureHelper, and
 * the base class helpers decide which of them form an article. As an iterator, it reads nothing
 * from the model until enumeration begins.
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
    internal class CommunicationModuleArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            var isCommunicationPageVisible = UserSelectionStructureHelper.GetPage(model, "CommunicationPage").Visible;
            if (!isCommunicationPageVisible)
            {
                yield break;
            }

            var mlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            var countOption = CommonStructureHelper.GetCommunicationModuleCountOption(model);

            // Each tuple pairs the selected article number with its quantity, and is yielded only
            // when HasArticlesWithValues accepts both options.
            if (HasArticlesWithValues(mlfbOption, countOption))
            {
                yield return Tuple.Create(mlfbOption.Value, countOption.Value);
            }
            
            var connectionBlockMlfbOption = CommonStructureHelper.GetConnectionBlockMlfbOption(model);
            // The connection block takes its quantity from the communication module count option,
            // so it is ordered as many times as the module; the front connector below does the
            // same.
            var connectionBlockCountOption = CommonStructureHelper.GetCommunicationModuleCountOption(model);
            if (HasArticlesWithValues(connectionBlockMlfbOption, connectionBlockCountOption))
            {
                yield return Tuple.Create(connectionBlockMlfbOption.Value, connectionBlockCountOption.Value);
            }

            var frontConnectorModuleMlfbOption = CommonStructureHelper.GetFrontConnectorMlfbOption(model);
            var frontConnectorModuleCountOption = CommonStructureHelper.GetCommunicationModuleCountOption(model);
            if (HasArticlesWithValues(frontConnectorModuleMlfbOption, frontConnectorModuleCountOption))
            {
                yield return Tuple.Create(frontConnectorModuleMlfbOption.Value, frontConnectorModuleCountOption.Value);
            }

            var accessoryList = CommonStructureHelper.GetCommunicationModuleAccessoryList(model);
            // Accessories come last, in the order that GetArticlesForOrderedArticleList returns
            // them.
            foreach (var article in GetArticlesForOrderedArticleList(model, accessoryList))
            {
                yield return article;
            }
        }
    }
}
