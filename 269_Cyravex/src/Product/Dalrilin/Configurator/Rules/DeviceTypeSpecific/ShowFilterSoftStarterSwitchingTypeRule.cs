/*
 * Shows the SwitchingType filter for the soft starter once the main voltage filter is already
 * shown and its prepared value is set. It takes a ShowFilterFact as input, so another rule, such
 * as ShowFilterSoftStarterInfoTextRule, has to assert the MainVoltage show fact first. The
 * ShowFilterFact it asserts is built only from the available filter.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Shows the filter Type of switch, only if the filter supply voltage is visible and a supply voltage is set
    /// </summary>
    internal class ShowFilterSoftStarterSwitchingTypeRule : Rule<IProductData>
    {
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact voltage, ShowFilterFact showVoltage)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>().AndFor<FilterValuePreparationFact>().AndFor<ShowFilterFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact voltage, ShowFilterFact showVoltage)
        {
            // Any other shown filter in the combination is skipped, so only the MainVoltage show
            // fact can enable this rule.
            if ( showVoltage.FilterId != MainArticleSelectionIds.MainVoltage )
            {
                return false;
            }

            if ( voltage.FilterId != MainArticleSelectionIds.MainVoltage || !voltage.HasValue )
            {
                return false;
            }

            // Only the SwitchingType filter passes, and the actual voltage value plays no part.
            return filter.FilterId == MainArticleSelectionIds.SwitchingType;
        }
    }
}
