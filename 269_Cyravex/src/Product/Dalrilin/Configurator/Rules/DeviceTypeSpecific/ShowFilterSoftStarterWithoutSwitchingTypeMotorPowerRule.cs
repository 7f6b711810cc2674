/*
 * Shows the soft starter's motor power filter whose voltage matches the value being prepared for
 * the main voltage filter. FilterIdToVoltage maps each motor power filter id to the suffix of the
 * voltage value it needs. IsVisible looks up the current filter there and compares the prepared
 * value's Id with that suffix. GetEval pairs each AvailableFilterFact with a
 * FilterValuePreparationFact and asserts a ShowFilterFact, filled by CreateFact, for each pair
 * that passes.
 */
using System.Collections.Generic;
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Shows the motor power filter only, if the power voltage filter has the right value
    /// </summary>
    internal class ShowFilterSoftStarterWithoutSwitchingTypeMotorPowerRule : Rule<IProductData>
    {
        /// <summary>
        /// Keys are full filter ids and values are voltage value suffixes; the values of both
        /// voltage lists used in ShowFilterSoftStarterFilterSupplyVoltage share this one map. A
        /// motor power filter without an entry here is never shown by this rule.
        /// </summary>
        private static readonly Dictionary<string, string> FilterIdToVoltage = new Dictionary<string, string>
                                                                                   {
                                                                                       {"MainArticleSelection.Motorleistung_115", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.115V")},
                                                                                       {"MainArticleSelection.Motorleistung_110_120", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.110_120V")},
                                                                                       {"MainArticleSelection.Motorleistung_230", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V")},
                                                                                       {"MainArticleSelection.Motorleistung_400", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V")},
                                                                                       {"MainArticleSelection.Motorleistung_500", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V")},
                                                                                       {"MainArticleSelection.Motorleistung_690", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V")},
                                                                                       {"MainArticleSelection.Motorleistung_200_208", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V")},
                                                                                       {"MainArticleSelection.Motorleistung_220_230", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V")},
                                                                                       {"MainArticleSelection.Motorleistung_460_480", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V")},
                                                                                       {"MainArticleSelection.Motorleistung_575_600", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V")}
                                                                                   };

        /// <summary>
        /// The voltage fact only gates the match; the show fact copies the available filter's id
        /// and implementation.
        /// </summary>
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>().AndFor<FilterValuePreparationFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact voltage)
        {
            // Without a prepared main voltage value, no motor power filter is shown.
            if ( voltage.FilterId != MainArticleSelectionIds.MainVoltage || !voltage.HasValue )
            {
                return false;
            }

            string expectedVoltageValue;
            // Example: with the main voltage prepared as the suffix of Netzspannung.400V,
            // Motorleistung_400 passes and Motorleistung_230 fails. For a filter id absent from
            // the map, TryGetValue returns false and the comparison is skipped.
            return FilterIdToVoltage.TryGetValue(filter.FilterId, out expectedVoltageValue) && voltage.Value.Id == expectedVoltageValue;
        }
    }
}
