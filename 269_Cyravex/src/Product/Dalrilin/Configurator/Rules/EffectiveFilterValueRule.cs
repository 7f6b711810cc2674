/*
 * Pairs each prepared filter value with each shown filter and asserts an EffectiveFilterValueFact
 * only where both name the same filter and a value exists. A filter that is not shown, or that has
 * neither a selection nor a default, therefore gets no effective value.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class EffectiveFilterValueRule : Rule<IProductData>
    {
        protected override Evaluator GetEval()
        {
            return For<FilterValuePreparationFact>().AndFor<ShowFilterFact>()
                .Where(HasValue)
                .Assert<EffectiveFilterValueFact>(CreateFact);
        }

        private static void CreateFact(EffectiveFilterValueFact fact, FilterValuePreparationFact value, ShowFilterFact show)
        {
            fact.Value = value.Value;
            fact.FilterId = value.Value.Implementation.Definition.Id;
        }

        private static bool HasValue(FilterValuePreparationFact value, ShowFilterFact show)
        {
            return value.FilterId == show.FilterId && value.HasValue;
        }
    }
}
