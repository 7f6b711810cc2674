/*
 * Hides available articles that fail a filter: an article paired with an effective filter value it
 * does not match gets a HideArticleFact carrying its Mlfb.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules;

/// <summary>
///     This rule hides available articles that do not match the effective filter values.
/// </summary>
internal class HideMainModuleRule : Rule<IProductData>
{
    private void CreateFact(
        HideArticleFact fact,
        AvailableArticleFact module,
        EffectiveFilterValueFact value)
    {
        fact.Mlfb = module.Mlfb;
    }

    protected override Evaluator GetEval()
    {
        // One non-matching filter value is enough to hide an article; MatchesFilter receives the
        // rule's product data and the article's Mlfb.
        return
            For<AvailableArticleFact>()
                .AndFor<EffectiveFilterValueFact>()
                .Where((module, value) => !value.MatchesFilter(Data, module.Mlfb))
                .Assert<HideArticleFact>(CreateFact);
    }
}
