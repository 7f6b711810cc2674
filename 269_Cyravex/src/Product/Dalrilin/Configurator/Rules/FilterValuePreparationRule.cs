using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class FilterValuePreparationRule : Rule<IProductData>
    {
        protected override Evaluator GetEval()
        {
            // For each available filter, gathers every selected and default value fact with the
            // same FilterId and asserts one preparation fact. Its value is the selection if
            // present, otherwise the default, otherwise null.
            return For<AvailableFilterFact>()
                .AndForAll<SelectedFilterValueFact>((filter, selectedValue) => selectedValue.FilterId == filter.FilterId)
                .AndForAll<DefaultFilterValueFact>((filter, selectedValue, defaultValue) => defaultValue.FilterId == filter.FilterId)
                .Assert<FilterValuePreparationFact>(CreateFact);
        }

        private static void CreateFact(FilterValuePreparationFact fact, AvailableFilterFact filter, IEnumerable<SelectedFilterValueFact> selected, IEnumerable<DefaultFilterValueFact> defaults)
        {
            // GetEval already limits both collections to this filter, so these checks just repeat
            // it. If several facts match, the first wins. Example: no selection and a default of 5
            // gives 5, and a selection of 3 with a default of 5 gives 3.
            var selectedValue = selected.FirstOrDefault(s => s.FilterId == filter.FilterId)?.Value;
            var defaultValue = defaults.FirstOrDefault(d => d.FilterId == filter.FilterId)?.Value;

            fact.FilterId = filter.Implementation.Definition.Id;
            fact.Value = selectedValue ?? defaultValue;
        }
    }
}
