/*
 * Helpers for product filtering. One joins motor and frequency-converter series id pairs with
 * series metadata to build named combinations without repeats. The others rewrite one series
 * selection criterion in the filter settings, turning selected series names into the ids behind
 * them. Both Determine methods differ only in the criterion id they pass to the shared rewrite.
 * That rewrite builds a new settings object through ReplaceSelectionFilter instead of editing the
 * input's selection list.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;

namespace Shared.Motor.DomainServices.Filter;

public static class Helper
{
    public static List<MotorFreqConvSeriesCombination> GetAvailableSeriesCombinations(List<MotorFreqConvSeriesIdCombination> combinations, List<SeriesInformation> motorSeries,
        List<SeriesInformation> freqConvSeries)
    {
        var result = new List<MotorFreqConvSeriesCombination>();

        // A null or empty input list yields an empty list, never null.
        if (combinations == null ||
            motorSeries == null ||
            freqConvSeries == null ||
            !combinations.Any() ||
            !motorSeries.Any() ||
            !freqConvSeries.Any())
        {
            return result;
        }

        foreach (var curCombination in combinations)
        {
            // Find takes the first series whose id set holds the id. A pair whose motor or
            // converter id matches no series is dropped.
            var motor = motorSeries.Find(series =>
                series.SeriesIds.Contains(curCombination.MotorSeriesId));

            var freqConv = freqConvSeries.Find(series =>
                series.SeriesIds.Contains(curCombination.FreqConvSeriesId));

            if (motor != null && freqConv != null)
            {
                var item = new MotorFreqConvSeriesCombination(motor.SeriesName, curCombination.MotorSeriesId, freqConv.SeriesName, curCombination.FreqConvSeriesId);

                // Skips an item that equals, by the type's Equals, one already collected, so
                // output order follows first occurrence.
                if (!result.Contains(item))
                {
                    result.Add(item);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Rewrites the motor series criterion "ID_ProductSeries" from series names to series ids.
    /// </summary>
    public static ProductFilterSettings DetermineMotorProductFilterSettings(
        ProductFilterSettings productFilterSettings,
        IReadOnlyList<SeriesInformation> motorSeries)
        => ReplaceSeriesNameBySeriesIdInProductFilterSettings(productFilterSettings,
            motorSeries, "ID_ProductSeries");

    /// <summary>
    /// A null SelectionFilter counts as empty. Range and text filters are passed through unchanged,
    /// and the replacement criterion ends up last in the new list.
    /// </summary>
    private static ProductFilterSettings ReplaceSelectionFilter(ProductFilterSettings productFilterSettings,
        SelectionFilterCriteria filterCriteriaToReplace)
    {
        var selectionFilterCriteriaList = new List<SelectionFilterCriteria>();

        if (productFilterSettings.SelectionFilter != null)
        {
            selectionFilterCriteriaList.AddRange(productFilterSettings.SelectionFilter);
        }

        // Every entry with the replacement's CriteriaId is removed before adding, so exactly one
        // criterion remains for that id even if the input held duplicates.
        selectionFilterCriteriaList = selectionFilterCriteriaList.Where(x => x.CriteriaId != filterCriteriaToReplace.CriteriaId).ToList();
        selectionFilterCriteriaList.Add(filterCriteriaToReplace);

        return new(selectionFilterCriteriaList, productFilterSettings.RangeFilter, productFilterSettings.PureTextFilter);
    }

    public static ProductFilterSettings DetermineGearboxProductFilterSettings(
        ProductFilterSettings productFilterSettings,
        IReadOnlyList<SeriesInformation> gearboxSeries)
        => ReplaceSeriesNameBySeriesIdInProductFilterSettings(productFilterSettings,
            gearboxSeries, "ID_GearboxSeries");

    /// <summary>
    /// With a non-empty selection for filterCriteriaId, each selected name is matched with
    /// case-sensitive ordinal string.Equals to the first series of that name. The name is then
    /// replaced by all of that series' ids as strings, without repeats. Example: selecting "A",
    /// where series A has ids 3 and 7, gives ["3","7"]. Unmatched names contribute nothing, so if
    /// no name matches the criterion becomes an empty list. Without such a selection the settings
    /// are returned unchanged.
    /// </summary>
    private static ProductFilterSettings ReplaceSeriesNameBySeriesIdInProductFilterSettings(
        ProductFilterSettings productFilterSettings,
        IReadOnlyList<SeriesInformation> seriesInfo,
        string filterCriteriaId)
    {
        var gearboxSeriesSelection = productFilterSettings.SelectionFilter
            ?.Find(x => x.CriteriaId == filterCriteriaId);

        if (gearboxSeriesSelection is { SelectedValues.Count: > 0 })
        {
            var gearBoxSeriesIds = new List<string>();

            foreach (var seriesName in gearboxSeriesSelection.SelectedValues)
            {
                var availableGearBoxSeries = seriesInfo.FirstOrDefault(x =>
                    string.Equals(x.SeriesName, seriesName)
                );

                if (availableGearBoxSeries != null)
                {
                    foreach (var seriesIdOfSelectedSeriesName in availableGearBoxSeries.SeriesIds)
                    {
                        if (!gearBoxSeriesIds.Contains(seriesIdOfSelectedSeriesName.ToString()))
                        {
                            gearBoxSeriesIds.Add(seriesIdOfSelectedSeriesName.ToString());
                        }
                    }
                }
            }

            var selectionFilterCriteria = new SelectionFilterCriteria(filterCriteriaId, gearBoxSeriesIds);
            productFilterSettings = ReplaceSelectionFilter(productFilterSettings, selectionFilterCriteria);
            return productFilterSettings;
        }

        return productFilterSettings;
    }
}
