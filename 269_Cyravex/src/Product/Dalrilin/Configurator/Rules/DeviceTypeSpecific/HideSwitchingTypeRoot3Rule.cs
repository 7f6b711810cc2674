/*
 * Hides the root 3 entry of the switching type filter. Each SelectableFilterValueFact is paired
 * with each FilterValuePreparationFact, and ShouldBeHidden keeps only the root 3 switching type
 * value matched with a voltage fact set to 690V. CreateFact copies the filter id and value into a
 * HideFilterValueFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Business.SelectionTool.Constants;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// For voltage 690V, the switching type root 3 is not available.
    /// </summary>
    internal class HideSwitchingTypeRoot3Rule : Rule<IProductData>
    {
        private static readonly string SwitchingTypeRoot3 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Wurzel3");
        private static readonly string V690 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V");

        /// <inheritdoc/>
        protected override Evaluator GetEval() =>
            For<SelectableFilterValueFact>()
            .AndFor<FilterValuePreparationFact>()
            .Where(ShouldBeHidden)
            .Assert<HideFilterValueFact>(CreateFact);

        /// <summary>
        /// The join pairs the value with every preparation fact, so the voltage parameter can
        /// belong to any filter and must be narrowed by FilterId here. A voltage without a value
        /// never hides root 3.
        /// </summary>
        private static bool ShouldBeHidden(SelectableFilterValueFact value, FilterValuePreparationFact voltage)
        {
            if (value.FilterId != "MainArticleSelection.Schaltungsart" ||
                value.Value.Id != SwitchingTypeRoot3)
            {
                return false;
            }

            if (voltage.FilterId != "MainArticleSelection.Netzspannung")
            {
                return false;
            }

            return voltage.HasValue && voltage.Value.Id == V690;
        }

        /// <summary>
        /// Copies the selectable value itself, so the hide fact names exactly that entry.
        /// </summary>
        private static void CreateFact(HideFilterValueFact fact, SelectableFilterValueFact value, FilterValuePreparationFact voltage)
        {
            fact.FilterId = value.FilterId;
            fact.Value = value.Value;
        }
    }
}
