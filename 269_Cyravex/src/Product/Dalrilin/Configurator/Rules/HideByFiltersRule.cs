/*
 * Pairs each available article with each effective filter value and hides the article wherever
 * MatchesFilter returns false. One failing filter is enough to hide it, and filters without an
 * effective value restrict nothing.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class HideByFiltersRule : Rule<IProductData>
    {
        private void CreateFact(HideWithoutAccessoryGroupFact fact, AvailableArticleFact accessory, EffectiveFilterValueFact filter)
        {
            fact.Mlfb = accessory.Mlfb;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>()
                .AndFor<EffectiveFilterValueFact>()
                .Where((accessory, filter) => !filter.MatchesFilter(Data, accessory.Mlfb))
                .Assert<HideWithoutAccessoryGroupFact>(CreateFact);
        }
    }
}
