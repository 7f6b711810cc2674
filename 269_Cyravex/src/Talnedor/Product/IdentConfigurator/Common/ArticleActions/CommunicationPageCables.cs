/*
 * Collects the cable articles selected on the communication page, returning none while that page
 * is hidden. Each of the six cable groups is resolved through CommonStructureHelper and expanded
 * by the base helper GetArticlesForCableGroup, and the results are concatenated in a set order:
 * communication, Profibus, power, hybrid, sensor, then non-module cables.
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
    internal class CommunicationPageCables : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            // Checked once when enumeration starts; a visibility change during the same
            // enumeration is not noticed.
            var isCommunicationPageVisible = UserSelectionStructureHelper.GetPage(model, "CommunicationPage").Visible;

            if (!isCommunicationPageVisible)
            {
                yield break;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetCommunicationCableGroup(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetProfibusCableGroup(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetPowerCableGroup(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetHybridCableGroup(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetSensorCableGroup(model)))
            {
                yield return article;
            }

            foreach (var article in GetArticlesForCableGroup(model, CommonStructureHelper.GetNonModuleCableGroup(model)))
            {
                yield return article;
            }
        }
    }
}
