/*
 * Shows a motor-power filter only when the mains-voltage option that matches it has been chosen.
 * GetEval makes IsVisible the condition over an available filter and two value-preparation facts.
 * CreateFact then fills the asserted ShowFilterFact with the filter's id and implementation. A
 * static map from motor-power filter id to voltage suffix drives the test.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using System.Collections.Generic;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    class ShowFilter3Rw50MotorPowerRule : Rule<IProductData>
    {
        /// <summary>
        /// The map is built once when the type initialises. Keys are compared case-sensitively, so
        /// a filter id must match a key exactly, and any filter id outside these eight keys is
        /// never shown by this rule.
        /// </summary>
        private static readonly Dictionary<string, string> FilterIdToVoltageStandard = new Dictionary<string, string>
        {
            { "MainArticleSelection.Motorleistung_230_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V") },
            { "MainArticleSelection.Motorleistung_400_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V") },
            { "MainArticleSelection.Motorleistung_500_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V") },
            { "MainArticleSelection.Motorleistung_690_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V") },
            { "MainArticleSelection.Motorleistung_200_208_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V") },
            { "MainArticleSelection.Motorleistung_220_230_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V") },
            { "MainArticleSelection.Motorleistung_460_480_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V") },
            { "MainArticleSelection.Motorleistung_575_600_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V") }
        };

        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value, FilterValuePreparationFact value2)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>()
                .AndFor<FilterValuePreparationFact>()
                .AndFor<FilterValuePreparationFact>()
                .Where(IsVisible)
                .Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType)
        {
            // A fact for another filter, or a voltage filter with no selection, rejects the
            // combination before the map is consulted.
            if (voltage.FilterId != "MainArticleSelection.Netzspannung" || !voltage.HasValue)
                return false;
            // Example: the filter Motorleistung_400_Standard with a voltage Id equal to the
            // Netzspannung.400V suffix gives true. The same voltage paired with
            // Motorleistung_230_Standard gives false.
            return FilterIdToVoltageStandard.TryGetValue(filter.FilterId, out var voltageSuffix)
                && voltage.Value.Id == voltageSuffix;
        }
    }
}
