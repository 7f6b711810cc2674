/*
 * Chooses which of the two 3RW50 operating current filters to show, based on the selected
 * standard. GetEval joins four facts: a standard preparation fact with a value, a voltage
 * preparation fact with a value, a switching type preparation fact, and each AvailableFilterFact.
 * Each Where receives the facts joined before it. CreateFact then copies the filter id and
 * implementation into a ShowFilterFact. Without a standard or voltage value, this rule shows no
 * filter.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Business.SelectionTool.Constants;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// 3RW50 device type filter current ranges in IEC or UL according to the setting that is done, since both filters exist now.
    /// </summary>
    internal class ShowFilter3Rw50CurrentRule : Rule<IProductData>
    {
        /// <summary>
        /// These are compared with standard.Value.Id, so they use the GetSuffix form of the filter
        /// value ids.
        /// </summary>
        private static readonly string StandardIec = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.IEC");
        private static readonly string StandardUl = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.ULCSA");
        private static readonly string V690 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V");

        /// <inheritdoc />
        protected override Evaluator GetEval() =>
            For<FilterValuePreparationFact>().Where(IsStandardWithValue)
            .AndFor<FilterValuePreparationFact>().Where(IsVoltageWithValue)
            .AndFor<FilterValuePreparationFact>().Where(IsSwitchingType)
            .AndFor<AvailableFilterFact>().Where(IsVisible)
            .Assert<ShowFilterFact>(CreateFact);

        private static bool IsStandardWithValue(FilterValuePreparationFact standard)
        {
            return standard.FilterId == "MainArticleSelection.Standard" && standard.HasValue;
        }

        private static bool IsVoltageWithValue(FilterValuePreparationFact standard, FilterValuePreparationFact voltage)
        {
            return voltage.FilterId == "MainArticleSelection.Netzspannung" && voltage.HasValue;
        }

        /// <summary>
        /// Only the filter id is tested, so an unset switching type still joins. IsVisible and
        /// CreateFact never read its value, but without any Schaltungsart preparation fact no
        /// filter is shown.
        /// </summary>
        private static bool IsSwitchingType(FilterValuePreparationFact standard, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType)
        {
            return switchingType.FilterId == "MainArticleSelection.Schaltungsart";
        }

        /// <summary>
        /// For every voltage, 690V included, the IEC current filter is shown only with the IEC
        /// standard and the UL one only with ULCSA; any other filter gets no ShowFilterFact. The
        /// Value.Id reads rely on standard and voltage having passed HasValue checks earlier in the
        /// join.
        /// </summary>
        private static bool IsVisible(FilterValuePreparationFact standard, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType, AvailableFilterFact filter)
        {
            if (voltage.Value.Id == V690)
            {
                return filter.FilterId switch
                {
                    "MainArticleSelection.Betriebsstrom_IEC_Standard" => standard.Value.Id == StandardIec,
                    "MainArticleSelection.Betriebsstrom_UL_Standard" => standard.Value.Id == StandardUl,
                    _ => false
                };
            }

            return filter.FilterId switch
            {
                "MainArticleSelection.Betriebsstrom_IEC_Standard" => standard.Value.Id == StandardIec,
                "MainArticleSelection.Betriebsstrom_UL_Standard" => standard.Value.Id == StandardUl,
                _ => false
            };
        }

        private static void CreateFact(ShowFilterFact fact, FilterValuePreparationFact standard, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType, AvailableFilterFact filter)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }
    }
}
