/*
 * Flattens a product filter set (selection, range and pure-text criteria) into separate keyed
 * entries of a graph property container, and rebuilds it from those entries. Each kind is written
 * as a count entry plus indexed entries whose keys end in "_i" or "_i_j", and an optional filter
 * key plus "_" is put in front so that several filter sets can share one container. Storing always
 * clears the old entries first, and that clearing reads the stored counts to find them. Restoring
 * reads the counts, then the indexed entries. The overloads without a filter key pass
 * string.Empty, so their keys have no prefix.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.ProductFilter;

using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.Commons.SerializationHelper;

public static class FilterSerializationHelper
{
    /// <summary>
    ///     Check if <paramref name="selectionFilterCriteria"/> or <paramref name="rangeFilterCriteria"/> are different from last stored states in the <paramref name="graphPropertyContainer"/>.
    ///     Compares filters without specific filterKey (used for Engine)
    /// </summary>
    public static bool IsUpdateNeeded4ProductFilterSettings(IReadOnlyPropertyContainer graphPropertyContainer, List<SelectionFilterCriteria> selectionFilterCriteria, List<RangeFilterCriteria> rangeFilterCriteria, List<PureTextFilterCriteria> pureTextFilterCriteria)
    {
        // An empty filter key makes every helper skip the prefix, so this compares against entries
        // such as "SelectFilterCriteriaCount" rather than "Key_SelectFilterCriteriaCount".
        return IsUpdateNeeded4ProductFilterSettings(graphPropertyContainer, selectionFilterCriteria, rangeFilterCriteria, pureTextFilterCriteria, string.Empty);
    }

    /// <summary>
    ///     Check if <paramref name="selectionFilterCriteria"/> or <paramref name="rangeFilterCriteria"/> are different from last stored states in the <paramref name="graphPropertyContainer"/>.
    ///     Compares filters with specific filterKey, used for filter groups or filters used per page.
    /// </summary>
    public static bool IsUpdateNeeded4ProductFilterSettings(IReadOnlyPropertyContainer graphPropertyContainer, List<SelectionFilterCriteria> selectionFilterCriteria, List<RangeFilterCriteria> rangeFilterCriteria, List<PureTextFilterCriteria> pureTextFilterCriteria, string filterKey)
    {
        // When no count entry exists, the restored selection or range list is null, while the
        // pure-text list is empty. The comparison result therefore depends on how
        // ProductFilterSettings.Equals treats null against empty lists.
        var productFilterSettingsFromGraph = RestoreFilters(graphPropertyContainer, filterKey);

        // The caller's lists are wrapped as they are, so both sides of the comparison have the
        // same shape.
        var productFilterSettings = new ProductFilterSettings(selectionFilterCriteria, rangeFilterCriteria, pureTextFilterCriteria);
        return productFilterSettingsFromGraph.Equals(productFilterSettings) is false;
    }

    /// <summary>
    /// Stores <paramref name="selectionFilterCriteria"/> and <paramref name="rangeFilterCriteria"/> in the <paramref name="graphPropertyContainer"/>.
    /// No filterKey used because engine never needs the filter settings at the moment.
    /// </summary>
    public static void StoreFilters(IPropertyContainer graphPropertyContainer, List<SelectionFilterCriteria> selectionFilterCriteria, List<RangeFilterCriteria> rangeFilterCriteria, List<PureTextFilterCriteria> pureTextFilterCriteria)
    {
        // Writes the unprefixed entries that the key-less RestoreFilters and
        // IsUpdateNeeded4ProductFilterSettings overloads read back.
        StoreFilters(graphPropertyContainer, selectionFilterCriteria, rangeFilterCriteria, pureTextFilterCriteria, string.Empty);
    }

    /// <summary>
    ///     Stores <paramref name="selectionFilterCriteria"/> and <paramref name="rangeFilterCriteria"/> in the <paramref name="graphPropertyContainer"/>.
    ///     Stores filter settings, used for filter groups and filters used per page.
    /// </summary>
    public static void StoreFilters(IPropertyContainer graphPropertyContainer, List<SelectionFilterCriteria> selectionFilterCriteria, List<RangeFilterCriteria> rangeFilterCriteria, List<PureTextFilterCriteria> pureTextFilterCriteria, string filterKey)
    {
        // Deleting must come first because it finds the old indexed entries through the stored
        // counts. If the new counts were written first, the entries of a longer old list could no
        // longer be found: after storing 3 criteria and then 1, the old "_1" and "_2" keys would
        // stay in the container for good.
        DeleteFilters(graphPropertyContainer, filterKey);

        // The three kinds use separate key names, so the order of these three calls does not
        // change the result. A null list still writes a count of 0.
        StoreSelectionFilters(graphPropertyContainer, selectionFilterCriteria, filterKey);

        StoreRangeFilters(graphPropertyContainer, rangeFilterCriteria, filterKey);

        StorePureTextFilters(graphPropertyContainer, pureTextFilterCriteria, filterKey);
    }

    /// <summary>
    /// Restores filter settings from an specified graphPropertyContainer without any specific filterKey
    /// </summary>
    public static ProductFilterSettings RestoreFilters(IReadOnlyPropertyContainer graphPropertyContainer)
    {
        // Reads the entries written by the key-less StoreFilters overload.
        return RestoreFilters(graphPropertyContainer, string.Empty);
    }

    /// <param name="filterKey">Filters stored or restored with a set filterKey can be individually used to store for more detailed purposes</param>
    public static ProductFilterSettings RestoreFilters(IReadOnlyPropertyContainer graphPropertyContainer, string filterKey)
    {
        // Each kind is restored on its own. A kind whose count entry is missing comes back as null
        // for selection and range, but as an empty list for pure text.
        var restoredSelectionFilters = RestoreSelectionFilters(graphPropertyContainer, filterKey);
        var restoredRangeFilters = RestoreRangeFilters(graphPropertyContainer, filterKey);
        var restoredPureTextFilterCriteria = RestorePureTextFilters(graphPropertyContainer, filterKey);

        return new ProductFilterSettings(restoredSelectionFilters, restoredRangeFilters, restoredPureTextFilterCriteria);
    }

    /// <summary>
    /// Removes all unprefixed filter entries. Keyed sets are only removed through StoreFilters,
    /// which clears them before writing.
    /// </summary>
    public static void DeleteFilters(IPropertyContainer graphPropertyContainer)
    {
        DeleteFilters(graphPropertyContainer, string.Empty);
    }

    /// <summary>
    /// Pass the raw filter key; each helper adds the "_" separator itself, and the change applies
    /// only to its own local copy of the string.
    /// </summary>
    private static void DeleteFilters(IPropertyContainer graphPropertyContainer, string filterKey)
    {
        DeleteSelectionFilters(graphPropertyContainer, filterKey);

        DeleteRangeFilters(graphPropertyContainer, filterKey);

        DeletePureTextFilters(graphPropertyContainer, filterKey);
    }

    /// <summary>
    /// Clears the selection filter of the ProductSeries stored in the given <paramref name="graphPropertyContainer"/>
    /// </summary>
    public static void ClearProductSeriesFilter(IPropertyContainer graphPropertyContainer)
    {
        ClearProductSeriesFilter(graphPropertyContainer, string.Empty);
    }

    /// <summary>
    /// Round-trips the whole filter set so that the indices of the remaining selection criteria
    /// stay contiguous after the removal.
    /// </summary>
    private static void ClearProductSeriesFilter(IPropertyContainer graphPropertyContainer, string filterKey)
    {
        var filters = RestoreFilters(graphPropertyContainer, filterKey);

        // SelectionFilter is null only when no selection count was ever stored; in that case
        // nothing is rewritten.
        if (filters.SelectionFilter is not null)
        {
            // RemoveAll drops every criterion with this id, not just the first.
            filters.SelectionFilter.RemoveAll(x => x.CriteriaId == "ID_ProductSeries");

            // Range and pure-text criteria are written back unchanged, because StoreFilters first
            // deletes every kind for this key.
            StoreFilters(graphPropertyContainer, filters.SelectionFilter, filters.RangeFilter, filters.PureTextFilter, filterKey);
        }
    }

    /// <summary>
    /// Deletes the <see cref="SelectionFilterCriteria"/> or <see cref="RangeFilterCriteria"/> defined by <paramref name="filterCriteriaId"/> in the <paramref name="graphPropertyContainer"/>.
    /// </summary>
    public static void DeleteFilter(IPropertyContainer graphPropertyContainer, string filterCriteriaId)
    {
        DeleteFilter(graphPropertyContainer, filterCriteriaId, string.Empty);
    }

    /// <summary>
    /// Rewrites only the kind that contains the id; pure-text criteria are not searched.
    /// </summary>
    private static void DeleteFilter(IPropertyContainer graphPropertyContainer, string filterCriteriaId, string filterKey)
    {
        var filters = RestoreFilters(graphPropertyContainer, filterKey);

        // SingleOrDefault throws InvalidOperationException if two selection criteria share this
        // id. The null-conditional covers the case where no selection count was stored.
        var selectionFilter = filters.SelectionFilter?.SingleOrDefault(x => x.CriteriaId == filterCriteriaId);

        if (selectionFilter is not null)
        {
            // The old block is deleted while the stored count still describes it. The rewrite then
            // renumbers the rest: removing index 1 of 3 moves the old index 2 to index 1, and the
            // count becomes 2.
            DeleteSelectionFilters(graphPropertyContainer, filterKey);

            _ = filters.SelectionFilter.Remove(selectionFilter);

            StoreSelectionFilters(graphPropertyContainer, filters.SelectionFilter, filterKey);
        }

        // The same id is also looked up among the range criteria, so an id present in both kinds
        // is removed from both.
        var rangeFilter = filters.RangeFilter?.SingleOrDefault(x => x.CriteriaId == filterCriteriaId);

        if (rangeFilter is not null)
        {
            DeleteRangeFilters(graphPropertyContainer, filterKey);

            _ = filters.RangeFilter.Remove(rangeFilter);

            StoreRangeFilters(graphPropertyContainer, filters.RangeFilter, filterKey);
        }
    }

    /// <summary>
    /// Key layout, shown for key "P": "P_SelectFilterCriteriaCount"; for each criterion i,
    /// "P_SelectFilterCriteriaId_i" and "P_SelectFilterSelectionsCount_i"; for each selected value
    /// j, "P_SelectFilterSelection_i_j".
    /// </summary>
    private static void StoreSelectionFilters(IPropertyContainer graphPropertyContainer, List<SelectionFilterCriteria> selectionFilterCriterias, string filterKey = "")
    {
        var currentFilterCriteriaCount = 0;

        // The separator is added only for a non-empty key, so the empty key gives bare names such
        // as "SelectFilterCriteriaId_0".
        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        // A null list skips the loop but still writes a count of 0. After that, a restore yields
        // an empty list instead of null.
        if (selectionFilterCriterias is not null)
        {
            currentFilterCriteriaCount = selectionFilterCriterias.Count;
            for (var i = 0; i < currentFilterCriteriaCount; i++)
            {
                var filterCriteriaPostfix = "_" + i;
                SerializationHelperCommons.StoreString(graphPropertyContainer, filterKey + "SelectFilterCriteriaId" + filterCriteriaPostfix, selectionFilterCriterias[i].CriteriaId);

                // The per-criterion value count is what restore and delete use to bound the inner
                // index j.
                SerializationHelperCommons.StoreInt(graphPropertyContainer, filterKey + "SelectFilterSelectionsCount" + filterCriteriaPostfix, selectionFilterCriterias[i].SelectedValues.Count);
                for (var j = 0; j < selectionFilterCriterias[i].SelectedValues.Count; j++)
                {
                    // Two indices keep values of different criteria apart: criterion 2, value 0
                    // gives "SelectFilterSelection_2_0".
                    var selectionPostfix = "_" + i + "_" + j;
                    SerializationHelperCommons.StoreString(graphPropertyContainer, filterKey + "SelectFilterSelection" + selectionPostfix, selectionFilterCriterias[i].SelectedValues[j]);
                }
            }
        }

        // The count is always written, with 0 for a null or empty list, which marks the block as
        // present.
        SerializationHelperCommons.StoreInt(graphPropertyContainer, filterKey + "SelectFilterCriteriaCount", currentFilterCriteriaCount);
    }

    /// <summary>
    /// Each range criterion has an id, two unit entries and up to two double values, all sharing
    /// the "_i" postfix.
    /// </summary>
    private static void StoreRangeFilters(IPropertyContainer graphPropertyContainer, List<RangeFilterCriteria> rangeFilterCriterias, string filterKey = "")
    {
        var currentFilterCriteriaCount = 0;
        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        if (rangeFilterCriterias is not null)
        {
            currentFilterCriteriaCount = rangeFilterCriterias.Count;
            for (var i = 0; i < currentFilterCriteriaCount; i++)
            {
                var filterCriteriaPostfix = "_" + i;
                SerializationHelperCommons.StoreString(graphPropertyContainer, filterKey + "RangeFilterCriteriaId" + filterCriteriaPostfix, rangeFilterCriterias[i].CriteriaId);

                // Unit ids are stored even when the matching value is absent. A bound with no
                // value leaves no "RangeFilterMinValue_i" or "RangeFilterMaxValue_i" key at all.
                SerializationHelperCommons.StoreEnum(graphPropertyContainer, filterKey + "RangeFilterMinValueUserUnitId" + filterCriteriaPostfix, rangeFilterCriterias[i].MinValueUserUnitId);
                if (rangeFilterCriterias[i].MinValue.HasValue)
                {
                    SerializationHelperCommons.StoreSZDouble(graphPropertyContainer, filterKey + "RangeFilterMinValue" + filterCriteriaPostfix, rangeFilterCriterias[i].MinValue.Value);
                }

                SerializationHelperCommons.StoreEnum(graphPropertyContainer, filterKey + "RangeFilterMaxValueUserUnitId" + filterCriteriaPostfix, rangeFilterCriterias[i].MaxValueUserUnitId);
                if (rangeFilterCriterias[i].MaxValue.HasValue)
                {
                    SerializationHelperCommons.StoreSZDouble(graphPropertyContainer, filterKey + "RangeFilterMaxValue" + filterCriteriaPostfix, rangeFilterCriterias[i].MaxValue.Value);
                }
            }
        }

        SerializationHelperCommons.StoreInt(graphPropertyContainer, filterKey + "RangeFilterCriteriaCount", currentFilterCriteriaCount);
    }

    /// <summary>
    /// Each pure-text criterion writes "PureTextFilterCriteriaId_i" and, optionally,
    /// "PureTextFilterTextValue_i".
    /// </summary>
    private static void StorePureTextFilters(IPropertyContainer graphPropertyContainer, List<PureTextFilterCriteria> pureTextFilterCriteria, string filterKey = "")
    {
        var currentPureTextFilterCriteriaCount = 0;

        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        if (pureTextFilterCriteria is not null)
        {
            currentPureTextFilterCriteriaCount = pureTextFilterCriteria.Count;

            for (var i = 0; i < currentPureTextFilterCriteriaCount; i++)
            {
                var filterCriteriaPostfix = "_" + i;
                SerializationHelperCommons.StoreString(graphPropertyContainer, filterKey + "PureTextFilterCriteriaId" + filterCriteriaPostfix, pureTextFilterCriteria[i].CriteriaId);

                // A null or empty text value writes no value key; the id and the count are still
                // stored.
                if (string.IsNullOrEmpty(pureTextFilterCriteria[i].TextValue) is false)
                {
                    SerializationHelperCommons.StoreString(graphPropertyContainer, filterKey + "PureTextFilterTextValue" + filterCriteriaPostfix, pureTextFilterCriteria[i].TextValue);
                }
            }
        }

        SerializationHelperCommons.StoreInt(graphPropertyContainer, filterKey + "PureTextFilterCriteriaCount", currentPureTextFilterCriteriaCount);
    }

    /// <summary>
    /// Returns null when the count entry is missing, which tells "never stored" apart from a stored
    /// empty list (count 0 gives an empty list).
    /// </summary>
    private static List<SelectionFilterCriteria> RestoreSelectionFilters(IReadOnlyPropertyContainer graphPropertyContainer, string filterKey = "")
    {
        List<SelectionFilterCriteria> list = null;

        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        var restoredFilterCriteriaCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "SelectFilterCriteriaCount");
        if (restoredFilterCriteriaCount is not null)
        {
            list = [];
            for (var i = 0; i < restoredFilterCriteriaCount.Value; i++)
            {
                var filterCriteriaPostfix = "_" + i;
                var restoredFilterCriteriaId = SerializationHelperCommons.RestoreString(graphPropertyContainer, filterKey + "SelectFilterCriteriaId" + filterCriteriaPostfix);
                var restoredSelectedValues = new List<string>();
                // A missing per-criterion value count yields the criterion with an empty value
                // list rather than skipping it.
                var restoredSelectionsCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "SelectFilterSelectionsCount" + filterCriteriaPostfix);
                if (restoredSelectionsCount is not null)
                {
                    for (var j = 0; j < restoredSelectionsCount.Value; j++)
                    {
                        var selectionPostfix = "_" + i + "_" + j;
                        restoredSelectedValues.Add(SerializationHelperCommons.RestoreString(graphPropertyContainer, filterKey + "SelectFilterSelection" + selectionPostfix));
                    }
                }
                list.Add(new SelectionFilterCriteria(restoredFilterCriteriaId, restoredSelectedValues));
            }
        }
        return list;
    }

    /// <summary>
    /// Rebuilds each range criterion from its indexed entries; the value entries may be absent,
    /// since storing skips bounds without a value.
    /// </summary>
    private static List<RangeFilterCriteria> RestoreRangeFilters(IReadOnlyPropertyContainer graphPropertyContainer, string filterKey = "")
    {
        List<RangeFilterCriteria> list = null;
        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        var restoredFilterCriteriaCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "RangeFilterCriteriaCount");
        if (restoredFilterCriteriaCount is not null)
        {
            list = [];
            for (var i = 0; i < restoredFilterCriteriaCount.Value; i++)
            {
                var filterCriteriaPostfix = "_" + i;

                var restoredFilterCriteriaId = SerializationHelperCommons.RestoreString(graphPropertyContainer, filterKey + "RangeFilterCriteriaId" + filterCriteriaPostfix);

                var minValue = SerializationHelperCommons.RestoreSZDouble(graphPropertyContainer, filterKey + "RangeFilterMinValue" + filterCriteriaPostfix);
                // Falls back to UnitLess when no unit entry exists for this index; the max bound
                // below does the same.
                var minValueUnitId = UnitId.UnitLess;
                var restoredMinValueUserUnitId = SerializationHelperCommons.RestoreEnum<UnitId>(graphPropertyContainer, filterKey + "RangeFilterMinValueUserUnitId" + filterCriteriaPostfix);
                if (restoredMinValueUserUnitId is not null)
                {
                    minValueUnitId = restoredMinValueUserUnitId.Value;
                }

                var maxValue = SerializationHelperCommons.RestoreSZDouble(graphPropertyContainer, filterKey + "RangeFilterMaxValue" + filterCriteriaPostfix);
                var maxValueUnitId = UnitId.UnitLess;
                var restoredMaxValueUserUnitId = SerializationHelperCommons.RestoreEnum<UnitId>(graphPropertyContainer, filterKey + "RangeFilterMaxValueUserUnitId" + filterCriteriaPostfix);
                if (restoredMaxValueUserUnitId is not null)
                {
                    maxValueUnitId = restoredMaxValueUserUnitId.Value;
                }

                list.Add(new RangeFilterCriteria(restoredFilterCriteriaId, minValue, minValueUnitId, maxValue, maxValueUnitId));
            }
        }
        return list;
    }

    /// <summary>
    /// Unlike the other two restore methods, this one returns an empty list, never null, when no
    /// count entry exists.
    /// </summary>
    private static List<PureTextFilterCriteria> RestorePureTextFilters(IReadOnlyPropertyContainer graphPropertyContainer, string filterKey = "")
    {
        var list = new List<PureTextFilterCriteria>();

        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        var restoredPureTextFilterCriteriaCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "PureTextFilterCriteriaCount");
        if (restoredPureTextFilterCriteriaCount is not null)
        {
            // Also empty: assigning a new list here keeps the result the same as when the count is
            // missing.
            list = [];
            for (var i = 0; i < restoredPureTextFilterCriteriaCount.Value; i++)
            {
                var filterCriteriaPostfix = "_" + i;

                var restoredPureTextFilterCriteriaId = SerializationHelperCommons.RestoreString(graphPropertyContainer, filterKey + "PureTextFilterCriteriaId" + filterCriteriaPostfix);
                var restoredPureTextFilterCriteriaTextValue = SerializationHelperCommons.RestoreString(graphPropertyContainer, filterKey + "PureTextFilterTextValue" + filterCriteriaPostfix);

                list.Add(new PureTextFilterCriteria(restoredPureTextFilterCriteriaId, restoredPureTextFilterCriteriaTextValue));
            }
        }

        return list;
    }

    /// <summary>
    /// Can only reach entries that a stored count points to; without "SelectFilterCriteriaCount"
    /// nothing is deleted.
    /// </summary>
    private static void DeleteSelectionFilters(IPropertyContainer graphPropertyContainer, string filterKey = "")
    {
        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        // The count is read before it is deleted, since the loop below needs it to find every
        // indexed key.
        var restoredFilterCriteriaCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "SelectFilterCriteriaCount");
        if (restoredFilterCriteriaCount is not null)
        {
            SerializationHelperCommons.DeleteInt(graphPropertyContainer, filterKey + "SelectFilterCriteriaCount");

            for (var i = 0; i < restoredFilterCriteriaCount.Value; i++)
            {
                var filterCriteriaPostfix = "_" + i;

                SerializationHelperCommons.DeleteString(graphPropertyContainer, filterKey + "SelectFilterCriteriaId" + filterCriteriaPostfix);

                // The per-criterion value count is read before being deleted, for the same reason,
                // to bound the loop over "SelectFilterSelection_i_j".
                var key = filterKey + "SelectFilterSelectionsCount" + filterCriteriaPostfix;
                var restoredSelectionsCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, key);
                if (restoredSelectionsCount is not null)
                {
                    SerializationHelperCommons.DeleteInt(graphPropertyContainer, key);

                    for (var j = 0; j < restoredSelectionsCount.Value; j++)
                    {
                        var selectionPostfix = "_" + i + "_" + j;
                        SerializationHelperCommons.DeleteString(graphPropertyContainer, filterKey + "SelectFilterSelection" + selectionPostfix);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deletes both unit keys and both value keys for each index, whether or not a value was stored
    /// for that bound.
    /// </summary>
    private static void DeleteRangeFilters(IPropertyContainer graphPropertyContainer, string filterKey = "")
    {
        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        var restoredFilterCriteriaCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "RangeFilterCriteriaCount");
        if (restoredFilterCriteriaCount is not null)
        {
            SerializationHelperCommons.DeleteInt(graphPropertyContainer, filterKey + "RangeFilterCriteriaCount");

            for (var i = 0; i < restoredFilterCriteriaCount.Value; i++)
            {
                var filterCriteriaPostfix = "_" + i;

                SerializationHelperCommons.DeleteString(graphPropertyContainer, filterKey + "RangeFilterCriteriaId" + filterCriteriaPostfix);

                SerializationHelperCommons.DeleteEnum(graphPropertyContainer, filterKey + "RangeFilterMinValueUserUnitId" + filterCriteriaPostfix);
                SerializationHelperCommons.DeleteSZDouble(graphPropertyContainer, filterKey + "RangeFilterMinValue" + filterCriteriaPostfix);

                SerializationHelperCommons.DeleteEnum(graphPropertyContainer, filterKey + "RangeFilterMaxValueUserUnitId" + filterCriteriaPostfix);
                SerializationHelperCommons.DeleteSZDouble(graphPropertyContainer, filterKey + "RangeFilterMaxValue" + filterCriteriaPostfix);
            }
        }
    }

    /// <summary>
    /// Removes the id and text keys for each stored index; the text key is deleted even when an
    /// empty text value meant it was never written.
    /// </summary>
    private static void DeletePureTextFilters(IPropertyContainer graphPropertyContainer, string filterKey = "")
    {
        if (string.IsNullOrEmpty(filterKey) is false)
        {
            filterKey += "_";
        }

        var restoredPureTextFilterCriteriaCount = SerializationHelperCommons.RestoreInt(graphPropertyContainer, filterKey + "PureTextFilterCriteriaCount");
        if (restoredPureTextFilterCriteriaCount is not null)
        {
            SerializationHelperCommons.DeleteInt(graphPropertyContainer, filterKey + "PureTextFilterCriteriaCount");

            for (var i = 0; i < restoredPureTextFilterCriteriaCount.Value; i++)
            {
                var filterCriteriaPostfix = "_" + i;

                SerializationHelperCommons.DeleteString(graphPropertyContainer, filterKey + "PureTextFilterCriteriaId" + filterCriteriaPostfix);
                SerializationHelperCommons.DeleteString(graphPropertyContainer, filterKey + "PureTextFilterTextValue" + filterCriteriaPostfix);
            }
        }
    }
}
