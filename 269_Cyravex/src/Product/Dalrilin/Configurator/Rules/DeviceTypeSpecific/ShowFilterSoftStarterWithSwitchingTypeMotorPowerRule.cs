/*
 * Decides which motor-power filters to show from the selected mains voltage and switching type.
 * Each available filter is paired with two preparation facts. IsVisible accepts only pairings
 * where the first fact is the mains voltage and the second is the switching type. Each accepted
 * pairing asserts a ShowFilterFact that copies the filter's id and implementation. Two tables link
 * each motor-power filter id to the voltage suffix it belongs to: one for the Standard switching
 * type and one for Wurzel3.
 */
using System.Collections.Generic;
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific;

/// <summary>
/// This rule zeigt abhängig von den Filtern "Schaltungsart" und "Netzspannung" die
/// in Abhängigkeit von "Schaltungsart" und "Netzspannung" passenden Filter "Motorleistung"
/// </summary>
internal class ShowFilterSoftStarterWithSwitchingTypeMotorPowerRule
    : Business.InferenceEngine.Rule<IProductData>
{
    private static readonly string SwitchTypeStandard = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Standard");
    private static readonly string SwitchTypeRoot3 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Wurzel3");
    private static readonly string V690 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V");

    /// <summary>
    /// Keys are motor-power filter ids and values are the voltage suffix each filter belongs to.
    /// This table is also the only one used at 690 V.
    /// </summary>
    private static readonly Dictionary<string /*filterId*/, string /*valueName*/> FilterIdToVoltageStandard = new()
    {
        { "MainArticleSelection.Motorleistung_230_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V") },
        { "MainArticleSelection.Motorleistung_400_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V") },
        { "MainArticleSelection.Motorleistung_500_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V") },
        { "MainArticleSelection.Motorleistung_690_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V") },
        { "MainArticleSelection.Motorleistung_200_208_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V") },
        { "MainArticleSelection.Motorleistung_220_230_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V") },
        { "MainArticleSelection.Motorleistung_460_480_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V") },
        { "MainArticleSelection.Motorleistung_575_600_Standard", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V") },
    };

    /// <summary>
    /// Same mapping for the Wurzel3 switching type. It has no 690 V key, so a Wurzel3 filter never
    /// shows at 690 V.
    /// </summary>
    private static readonly Dictionary<string /*filterId*/, string /*valueName*/> FilterIdToVoltageRoot3 = new()
    {
        { "MainArticleSelection.Motorleistung_230_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V") },
        { "MainArticleSelection.Motorleistung_400_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V") },
        { "MainArticleSelection.Motorleistung_500_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V") },
        { "MainArticleSelection.Motorleistung_200_208_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V") },
        { "MainArticleSelection.Motorleistung_220_230_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V") },
        { "MainArticleSelection.Motorleistung_460_480_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V") },
        { "MainArticleSelection.Motorleistung_575_600_Wurzel3", MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V") },
    };

    protected override Evaluator GetEval()
    {
        // No Where sits between the two preparation facts, so the engine offers pairings of them
        // in either order. IsVisible drops any pairing where the facts are in the wrong roles.
        return For<AvailableFilterFact>()
            .AndFor<FilterValuePreparationFact>()
            .AndFor<FilterValuePreparationFact>()
            .Where(IsVisible)
            .Assert<ShowFilterFact>(CreateFact);
    }

    private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value, FilterValuePreparationFact value2)
    {
        fact.FilterId = filter.FilterId;
        fact.Implementation = filter.Implementation;
    }
    
    /// <summary>
    /// The parameter names give the expected roles; the checks below enforce them, since the
    /// binding itself does not.
    /// </summary>
    private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType)
    {
        // The first preparation fact must be the mains voltage with a value; otherwise the pairing
        // is rejected.
        if (voltage.FilterId != "MainArticleSelection.Netzspannung" || !voltage.HasValue)
        {
            return false;
        }

        // At 690 V the switching type is not checked. Motorleistung_690_Standard maps to the 690 V
        // suffix and shows, while Motorleistung_400_Standard maps to 400 V and stays hidden.
        if (voltage.Value.Id == V690)
        {
            return FilterIdToVoltageStandard.TryGetValue(filter.FilterId, out var voltageStandard) && voltage.Value.Id == voltageStandard;
        }
        // Below 690 V, the second fact must be a switching type that has a value.
        if (switchingType.FilterId != "MainArticleSelection.Schaltungsart" || !switchingType.HasValue)
        {
            return false;
        }

        // For example, 400 V with Standard: Motorleistung_400_Standard is in the standard table
        // under the 400 V suffix, so it shows.
        if (FilterIdToVoltageStandard.TryGetValue(filter.FilterId, out var voltageOnly) && voltage.Value.Id == voltageOnly && switchingType.Value.Id == SwitchTypeStandard)
        {
            return true;
        }
        // With Wurzel3, only the Wurzel3 table can match. Motorleistung_400_Wurzel3 shows for 400
        // V, and the _Standard filters fail the check above.
        if (FilterIdToVoltageRoot3.TryGetValue(filter.FilterId, out var voltageOnly2) && voltage.Value.Id == voltageOnly2 && switchingType.Value.Id == SwitchTypeRoot3)
        {
            return true;
        }
        return false;
    }
}
