/*
 * Decides which rated-current filters to show for soft starters. It needs a prepared Standard with
 * a value, a prepared mains voltage with a value, and the prepared switching type. Each available
 * filter is checked against these three in IsVisible, and every match asserts a ShowFilterFact
 * that copies the filter's id and implementation. At 690 V only the Standard-variant filter for
 * the selected standard shows. Below that, the standard and the switching type together pick
 * exactly one filter.
 */
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific;

/// <summary>
/// This rule zeigt abhängig von beiden Filtern "Standard" und "Schaltungsart" die
/// in Abhängigkeit von "Standard" und "Schaltungsart" passenden Filter "Bemessungsbetriebsstrom" (aber
/// nur wenn eine Netzspannung ausgewählt wurde)
/// </summary>
internal class ShowFilterSoftStarterWithSwitchingTypeCurrentRule
    : Business.InferenceEngine.Rule<IProductData>
{
    /// <summary>
    /// These suffix ids are compared with the Value.Id of the prepared filter values below.
    /// </summary>
    private static readonly string SwitchTypeStandard = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Standard");
    private static readonly string SwitchTypeRoot3 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Wurzel3");

    private static readonly string StandardIec = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.IEC");
    private static readonly string StandardUl = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.ULCSA");
    private static readonly string V690 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V");

    protected override Business.InferenceEngine.Evaluator GetEval()
    {
        // The order of For/AndFor fixes the order of the parameters in each later predicate and in
        // CreateFact. Each Where receives the facts bound so far.
        return For<FilterValuePreparationFact>().Where(IsStandardWithValue)
            .AndFor<FilterValuePreparationFact>().Where(IsVoltageWithValue)
            .AndFor<FilterValuePreparationFact>().Where(IsSwitchingType)
            .AndFor<AvailableFilterFact>().Where(IsVisible)
            .Assert<ShowFilterFact>(CreateFact);
    }

    /// <summary>
    /// Only the filter's id and implementation are copied. The three preparation facts are part of
    /// the signature but are not read.
    /// </summary>
    private static void CreateFact(ShowFilterFact fact, FilterValuePreparationFact standard, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType, AvailableFilterFact filter)
    {
        fact.FilterId = filter.FilterId;
        fact.Implementation = filter.Implementation;
    }

    private static bool IsStandardWithValue(FilterValuePreparationFact standard)
    {
        return standard.FilterId == "MainArticleSelection.Standard"
            && standard.HasValue;
    }

    /// <summary>
    /// Only the filter id is checked, so a switching type without a value still binds here;
    /// IsVisible deals with that case.
    /// </summary>
    private static bool IsSwitchingType(FilterValuePreparationFact standard, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType)
    {
        return switchingType.FilterId == "MainArticleSelection.Schaltungsart";
    }

    private static bool IsVisible(FilterValuePreparationFact standard, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType, AvailableFilterFact filter)
    {
        // At 690 V the switching type is ignored. For example, 690 V with IEC shows only
        // Betriebsstrom_IEC_Standard, and the Wurzel3 filters stay hidden.
        if (voltage.Value.Id == V690)
        {
            switch (filter.FilterId)
            {
                case "MainArticleSelection.Betriebsstrom_IEC_Standard": return standard.Value.Id == StandardIec;
                case "MainArticleSelection.Betriebsstrom_UL_Standard": return standard.Value.Id == StandardUl;
                default: return false;
            }
        }
        // Below 690 V, no current filter shows until a switching type is chosen.
        if (!switchingType.HasValue)
        {
            return false;
        }
        // The when guard matches the standard and the return matches the switching type. For
        // example, IEC with Wurzel3 shows only Betriebsstrom_IEC_Wurzel3. Any other filter id
        // falls through to false.
        switch (filter.FilterId)
        {
            case "MainArticleSelection.Betriebsstrom_IEC_Standard" when standard.Value.Id == StandardIec: return switchingType.Value.Id == SwitchTypeStandard;
            case "MainArticleSelection.Betriebsstrom_IEC_Wurzel3" when standard.Value.Id == StandardIec: return switchingType.Value.Id == SwitchTypeRoot3;
            case "MainArticleSelection.Betriebsstrom_UL_Standard" when standard.Value.Id == StandardUl: return switchingType.Value.Id == SwitchTypeStandard;
            case "MainArticleSelection.Betriebsstrom_UL_Wurzel3" when standard.Value.Id == StandardUl: return switchingType.Value.Id == SwitchTypeRoot3;
            default: return false;
        }
    }

    /// <summary>
    /// The standard argument is passed by the engine but not used; only a mains-voltage fact that
    /// has a value qualifies.
    /// </summary>
    private static bool IsVoltageWithValue(FilterValuePreparationFact standard, FilterValuePreparationFact voltage)
    {
        return voltage.FilterId == "MainArticleSelection.Netzspannung"
            && voltage.HasValue;
    }
}
