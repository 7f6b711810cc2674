using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using static Cyravex.Business.SelectionTool.Constants.MainArticleSelectionIds;

namespace Cyravex.Product.Dalrilin.Configurator;

internal class FilterLogic3Rw
{
    /// <summary>
    /// Suffixes of value ids, compared with selected filter value ids below.
    /// </summary>
    private static readonly string SwitchTypeStandard = GetSuffix("MainArticleSelection.Schaltungsart.Standard");
    private static readonly string SwitchTypeRoot3 = GetSuffix("MainArticleSelection.Schaltungsart.Wurzel3");
    private static readonly string V690 = GetSuffix("MainArticleSelection.Netzspannung.690V");

    //Show this filters always: Only one value is available for all motor loads (no filter definition necessary)
    private static readonly string[] FiltersToShow =
    {
        "MainArticleSelection.Spannungsbereich",
        "MainArticleSelection.Hardcoded_ControlSupplyVoltage",
        "MainArticleSelection.AnschlussartHauptstromkreis",
        "MainArticleSelection.AnschlussartSteuerstromkreis",
        "MainArticleSelection.Analogausgang",
        "MainArticleSelection.ThermistorschutzAuswertung"
    };

    /// <summary>
    /// Available filters for 3RW30 main module shall only be shown in case a motor load range is selected
    /// After selecting a motor load range, the available operation range shall be shown
    /// </summary>
    public static IEnumerable<AvailableFilterFact> Get3Rw30MainModuleFilters(ILibrary mainModuleLibrary, IReadOnlyManager manager)
    {
        var available = mainModuleLibrary.Facts<AvailableFilterFact>()
                                         .ToDictionary(f => f.FilterId, f => f);

        HashSet<string> shown = mainModuleLibrary.Facts<ShowFilterFact>()
                                                 .Select(f => f.Implementation.Definition.Id)
                                                 .ToHashSet();

        // The motor load and operating current filters are found by id prefix; without both, no
        // filters are shown at all.
        var motorLoadFilterId = shown.FirstOrDefault(f => f.StartsWith("MainArticleSelection.Motorleistung_"));
        var operationalCurrentFilterId = shown.FirstOrDefault(f => f.StartsWith("MainArticleSelection.Betriebsstrom_"));

        if (motorLoadFilterId == null || operationalCurrentFilterId == null)
            yield break;

        // Both filters must have a selected value before anything else is offered. The dictionary
        // indexer throws if the shown filter has no matching AvailableFilterFact.
        if (manager.GetSelectedFilterValue(available[motorLoadFilterId].Implementation.Definition)
            == null
            || manager.GetSelectedFilterValue(available[operationalCurrentFilterId].Implementation.Definition)
            == null)
            yield break;

        //show basic but not all ones
        foreach (var id in FiltersToShow)
        {
            // Ids in FiltersToShow that this library does not define are skipped.
            if (available.ContainsKey(id))
                yield return available[id];
        }

        if (available.ContainsKey("MainArticleSelection.Schaltungsart"))
        {
            //Not suitable for all motor loads
            //Should be only shown if wye-delta (Stern-Dreieck) is chosen

            var selectedMainVoltage = mainModuleLibrary.Facts<SelectedFilterValueFact>(f => f.FilterId == "MainArticleSelection.Netzspannung")
                                                       .FirstOrDefault();

            // At 690V only the standard voltage range is returned, whatever the switch type. This
            // index is not checked with ContainsKey and throws if the filter is missing.
            if (selectedMainVoltage?.Value?.Id == V690)
                //0690V  is no wye connection defined on facts
                //=> show default voltage range ("Standarddrehstrommotor (IEC)")
                yield return available["MainArticleSelection.Spannungsbereich_Standard"];

            else if (selectedMainVoltage != null)
            {
                //normal selected main voltage, show default or root 3 voltage range
                var selectedSwitchType = mainModuleLibrary.Facts<SelectedFilterValueFact>(f => f.FilterId == "MainArticleSelection.Schaltungsart")
                                                          .FirstOrDefault();


                // With no switch type chosen, or an unknown one, neither range filter is returned.
                if (selectedSwitchType?.Value?.Id == SwitchTypeStandard
                    && available.ContainsKey("MainArticleSelection.Spannungsbereich_Standard"))
                    yield return available["MainArticleSelection.Spannungsbereich_Standard"];

                else if (selectedSwitchType?.Value?.Id == SwitchTypeRoot3
                         && available.ContainsKey("MainArticleSelection.Spannungsbereich_Wurzel3"))
                    yield return available["MainArticleSelection.Spannungsbereich_Wurzel3"];
            }
        }
    }
}
