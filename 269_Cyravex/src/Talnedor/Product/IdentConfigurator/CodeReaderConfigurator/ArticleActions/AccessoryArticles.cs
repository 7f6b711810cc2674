/*
 * Collects accessory order lines as pairs of article string and count from the user-selection
 * graph. Nothing is yielded while the accessory page is hidden. Otherwise the lists are walked in
 * a fixed order, with mounting and lens accessories going through the ordered-list helper and the
 * others through the plain helper. The lens cover and its extender come last, each with count 1
 * when set. Because the method uses yield, the graph is read only when the result is enumerated,
 * and again on every enumeration.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.ArticleActions
{
    internal class AccessoryArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(Graph.IGraph model)
        {
            // The page lookup runs on the first MoveNext, not when GetArticles is called.
            var accessoryPage = UserSelectionStructureHelper.GetPage(model, "AccessoryPage");

            // A hidden page gives an empty sequence even if accessory options still hold values.
            if (!accessoryPage.Visible)
            {
                yield break;
            }

            //Cable Accessories
            foreach (var article in GetArticlesForArticleList(model,
                     CodeReaderStructureHelper.GetCableAccessoryList(model)))
            {
                yield return article;
            }

            //Power Supply
            foreach (var article in GetArticlesForArticleList(model,
                     CodeReaderStructureHelper.GetPowerSupplyAccessoryList(model)))
            {
                yield return article;
            }

            //Mounting
            foreach (var article in GetArticlesForOrderedArticleList(model,
                     CodeReaderStructureHelper.GetMountingAccessoryList(model)))
            {
                yield return article;
            }

            //General Accessories
            foreach (var article in GetArticlesForArticleList(model,
                     CodeReaderStructureHelper.GetGeneralAccessoryList(model)))
            {
                yield return article;
            }

            //Web Interface Cables
            foreach (var article in GetArticlesForArticleList(model,
                     CodeReaderStructureHelper.GetWebInterfaceCableList(model)))
            {
                yield return article;
            }

            //Lens Accessories
            foreach (var article in GetArticlesForOrderedArticleList(model,
                     CodeReaderStructureHelper.GetLensAccessoryList(model)))
            {
                yield return article;
            }

            //DI/DO Cables
            foreach (var article in GetArticlesForArticleList(model,
                     CodeReaderStructureHelper.GetDiDoCableList(model)))
            {
                yield return article;
            }

            //Lens Cover
            var lensCoverOption = CodeReaderStructureHelper.GetLensCoverOption(model);

            // Single-value options carry no count of their own, so a set option is ordered once.
            if (lensCoverOption.HasValue)
            {
                yield return Tuple.Create(lensCoverOption.Value, 1);
            }

            //Lens Cover Extender
            var lensCoverExtenderOption = CodeReaderStructureHelper.GetLensCoverExtenderOption(model);

            // Emitted after the lens cover, so when both options are set the extender is the final
            // entry.
            if (lensCoverExtenderOption.HasValue)
            {
                yield return Tuple.Create(lensCoverExtenderOption.Value, 1);
            }
        }
    }
}
