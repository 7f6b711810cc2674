/*
 * Builds the catalog feature filters for the decision graph; as written, the iterator yields no
 * filter for any feature service.
 */
using System.Collections.Generic;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Business.SelectionTool.Model.DecisionGraphFilters
{
    internal static class DecisionGraphFilterFactory
    {
        public static IEnumerable<IDecisionGraphFilter> GetCatalogFeatureFilters(IFeatureService featureService)
        {
            yield break;
        }
    }
}
