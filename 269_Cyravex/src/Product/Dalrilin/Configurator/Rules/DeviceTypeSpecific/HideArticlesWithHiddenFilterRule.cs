/*
 * Hides every available article that a hidden filter value matches. Each pairing of a
 * HideFilterValueFact with an AvailableArticleFact is tested against the product data using the
 * article's Mlfb, and a match asserts a HideArticleFact carrying that Mlfb.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific;

internal class HideArticlesWithHiddenFilterRule : Rule<IProductData>
{
    protected override Evaluator GetEval() => For<HideFilterValueFact>()
            .AndFor<AvailableArticleFact>()
            .Where(ShouldHideArticle)
            .Assert<HideArticleFact>(CreateFact)
        ;

    private bool ShouldHideArticle(HideFilterValueFact hideFilterValueFact, AvailableArticleFact availableArticleFact)
    {
        return hideFilterValueFact.Value.MatchesFilter(Data, availableArticleFact.Mlfb);
    }

    private void CreateFact(HideArticleFact hideArticleFact, HideFilterValueFact hideFilterValueFact, AvailableArticleFact availableArticleFact)
    {
        hideArticleFact.Mlfb = availableArticleFact.Mlfb;
    }
}
