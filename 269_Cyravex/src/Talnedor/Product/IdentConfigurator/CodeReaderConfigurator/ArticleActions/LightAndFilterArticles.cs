/*
 * Builds the light and filter order lines eagerly in a list. The internal lights, external lights,
 * external light cables, external light holder and filter options each add one entry with count 1
 * when set. Unlike the sibling actions here, it checks no page visibility.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.ArticleActions
{
    internal class LightAndFilterArticles : IdentConfiguratorArticleActionBase
    {
        public override IEnumerable<Tuple<string, int>> GetArticles(Graph.IGraph model)
        {
            // A list rather than yield, so every option is read as soon as GetArticles is called.
            // The order of the Add calls fixes the order of the result: if only internal lights
            // and filters are set, there are two entries with lights first.
            var lightAndFilterArticles = new List<Tuple<string, int>>();

            var internalLightsOption = CodeReaderStructureHelper.GetInternalLightsOption(model);

            if (internalLightsOption.HasValue)
            {
                lightAndFilterArticles.Add(Tuple.Create(internalLightsOption.Value, 1));
            }

            var externalLightsOption = CodeReaderStructureHelper.GetExternalLightsOption(model);

            if (externalLightsOption.HasValue)
            {
                lightAndFilterArticles.Add(Tuple.Create(externalLightsOption.Value, 1));
            }

            var externalLightsCablesOption = CodeReaderStructureHelper.GetExternalLightsCablesOption(model);

            if (externalLightsCablesOption.HasValue)
            {
                lightAndFilterArticles.Add(Tuple.Create(externalLightsCablesOption.Value, 1));
            }

            var externalLightHolderOption = CodeReaderStructureHelper.GetExternalLightsHolderOption(model);

            if (externalLightHolderOption.HasValue)
            {
                lightAndFilterArticles.Add(Tuple.Create(externalLightHolderOption.Value, 1));
            }

            var filtersOption = CodeReaderStructureHelper.GetFiltersOption(model);

            if (filtersOption.HasValue)
            {
                lightAndFilterArticles.Add(Tuple.Create(filtersOption.Value, 1));
            }

            // When no option is set, the result is an empty list, not null.
            return lightAndFilterArticles;
        }
    }
}
