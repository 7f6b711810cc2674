/*
 * Lazily yields the camera-and-lens order lines. Nothing is yielded while that page is hidden.
 * Otherwise it yields the stationary reader with its selected count, then a lens entry, then the
 * special lens accessories from the ordered-list helper.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.ArticleActions
{
    internal class CameraAndLensArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(Graph.IGraph model)
        {
            var cameraAndLensPage = UserSelectionStructureHelper.GetPage(model, "CameraAndLensPage");

            // Hiding the page removes all entries of this action, including the special lens
            // accessories.
            if (!cameraAndLensPage.Visible)
            {
                yield break;
            }

            //Stationary Reader
            var stationaryReaderMlfbOption = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            var stationaryReaderCountOption = CodeReaderStructureHelper.GetStationaryReaderCountOption(model);

            // The pair is yielded only when HasArticlesWithValues accepts both options. The
            // reader's count option supplies the tuple's quantity.
            if (HasArticlesWithValues(stationaryReaderMlfbOption, stationaryReaderCountOption))
            {
                yield return Tuple.Create(stationaryReaderMlfbOption.Value, stationaryReaderCountOption.Value);
            }

            //Stationary Lens
            var lensMlfbOption = CodeReaderStructureHelper.GetLensMlfbOption(model);
            var lensCountOption = CodeReaderStructureHelper.GetStationaryReaderCountOption(model);

            if (HasArticlesWithValues(lensMlfbOption, stationaryReaderCountOption))
            {
                yield return Tuple.Create(lensMlfbOption.Value, lensCountOption.Value);
            }

            //Special Lens Accessories
            foreach (var article in GetArticlesForOrderedArticleList(model,
                     CodeReaderStructureHelper.GetSpecialLensAccessoryList(model)))
            {
                yield return article;
            }
        }
    }
}
