/*
 * Rebuilds a device's stored product filter settings from flat, indexed properties read through
 * the property persistence. Each of the three criterion kinds is read on its own. A count property
 * gives the number of indexed entries to try, and each entry is read by appending "_index" to its
 * property names, optionally behind a key prefix supplied by the caller. Missing or incomplete
 * entries are skipped rather than causing a failure, so a restored list can be shorter than its
 * stored count.
 */
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public class ReadOnlyFilterPersistence : IReadOnlyFilterPersistence
{
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

    public ReadOnlyFilterPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    public PersistedProductFilterSettings RestoreFilters(SizerDevice sizerDevice)
    {
        // With an empty key, property names carry no prefix at all, for example
        // "SelectFilterCriteriaCount".
        return RestoreFiltersWithKey(sizerDevice, string.Empty);
    }

    public PersistedProductFilterSettings RestoreFiltersWithKey(SizerDevice sizerDevice, string filterKey)
    {
        var selectionFilters = RestoreSelectionFilters(sizerDevice, filterKey);
        var rangeFilters = RestoreRangeFilters(sizerDevice, filterKey);
        var pureTextFilters = RestorePureTextFilters(sizerDevice, filterKey);
        return new PersistedProductFilterSettings(selectionFilters, rangeFilters, pureTextFilters);
    }

    private List<PersistedSelectionFilterCriteria> RestoreSelectionFilters(SizerDevice sizerDevice, string key)
    {
        // The underscore is added only for a non-empty key, so key "K" reads
        // "K_SelectFilterCriteriaCount". Reassigning the parameter does not affect the caller or
        // the other restore methods.
        if (!string.IsNullOrEmpty(key))
        {
            key += "_";
        }
        var selectFilterCriteriaCount = ReadOnlyPropertyPersistence.ReadInt(sizerDevice, key + "SelectFilterCriteriaCount");
        // No stored count means there are no criteria of this kind, and the method returns an
        // empty list rather than null.
        if (selectFilterCriteriaCount == null)
        {
            return new List<PersistedSelectionFilterCriteria>();
        }
        var selectFilterCriterias = new List<PersistedSelectionFilterCriteria>();
        for (int selectFilterCriteriaIndex = 0; selectFilterCriteriaIndex < selectFilterCriteriaCount; selectFilterCriteriaIndex++)
        {
            var currentSelectFilterCriteriaIndex = $"_{selectFilterCriteriaIndex}";
            var filterId = ReadOnlyPropertyPersistence.ReadString(sizerDevice, key + "SelectFilterCriteriaId" + currentSelectFilterCriteriaIndex);
            // A missing id skips only this index; later indexes are still read.
            if (filterId == null)
            {
                continue;
            }
            var selectFilterSelectionsCount = ReadOnlyPropertyPersistence.ReadInt(sizerDevice, key + "SelectFilterSelectionsCount" + currentSelectFilterCriteriaIndex);
            // A criterion with no stored selection count, or with a count of zero or less, is
            // dropped entirely rather than restored with an empty list.
            if (selectFilterSelectionsCount == null || selectFilterSelectionsCount <= 0)
            {
                continue;
            }
            var filterSelections = new List<string>();
            for (int ilterSelectionsIndex = 0; ilterSelectionsIndex < selectFilterSelectionsCount; ilterSelectionsIndex++)
            {
                // Selection names carry both indexes: criterion 1, selection 2 reads
                // "SelectFilterSelection_1_2", behind the key prefix if there is one. Null
                // selections are skipped.
                var currentSelectFilterSelectionIndex = $"_{selectFilterCriteriaIndex}_{ilterSelectionsIndex}";
                var filterSelection = ReadOnlyPropertyPersistence.ReadString(sizerDevice, key + "SelectFilterSelection" + currentSelectFilterSelectionIndex);
                if (filterSelection != null)
                {
                    filterSelections.Add(filterSelection);
                }
            }
            // An id that is present but empty makes the base constructor throw
            // ArgumentNullException here, and the same holds for the other two criterion kinds.
            selectFilterCriterias.Add(new PersistedSelectionFilterCriteria(filterId, filterSelections));
        }
        return selectFilterCriterias;
    }

    private List<PersistedRangeFilterCriteria> RestoreRangeFilters(SizerDevice sizerDevice, string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            key += "_";
        }
        var rangeFilterCriteriaCount = ReadOnlyPropertyPersistence.ReadInt(sizerDevice, key + "RangeFilterCriteriaCount");
        if (rangeFilterCriteriaCount == null)
        {
            return new List<PersistedRangeFilterCriteria>();
        }

        var rangeFilters = new List<PersistedRangeFilterCriteria>();
        for (int rangeFilterIdx = 0; rangeFilterIdx < rangeFilterCriteriaCount; rangeFilterIdx++)
        {
            var rangeFilterIndex = $"_{rangeFilterIdx}";
            var filterId = ReadOnlyPropertyPersistence.ReadString(sizerDevice, key + "RangeFilterCriteriaId" + rangeFilterIndex);
            if (filterId == null)
            {
                continue;
            }
            var minValue = ReadOnlyPropertyPersistence.ReadSZDouble(sizerDevice, key + "RangeFilterMinValue" + rangeFilterIndex);
            // A missing unit id becomes default(UnitId), while a missing minimum or maximum value
            // stays null.
            var minValueUserUnitId = ReadOnlyPropertyPersistence.ReadEnum<UnitId>(sizerDevice, key + "RangeFilterMinValueUserUnitId" + rangeFilterIndex) ?? default;
            var maxValue = ReadOnlyPropertyPersistence.ReadSZDouble(sizerDevice, key + "RangeFilterMaxValue" + rangeFilterIndex);
            var maxValueUserUnitId = ReadOnlyPropertyPersistence.ReadEnum<UnitId>(sizerDevice, key + "RangeFilterMaxValueUserUnitId" + rangeFilterIndex) ?? default;
            rangeFilters.Add(new PersistedRangeFilterCriteria(filterId, minValue, minValueUserUnitId, maxValue, maxValueUserUnitId));
        }
        return rangeFilters;
    }

    private List<PersistedPureTextFilterCriteria> RestorePureTextFilters(SizerDevice sizerDevice, string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            key += "_";
        }
        var pureTextFilterCriteriaCount = ReadOnlyPropertyPersistence.ReadInt(sizerDevice, key + "PureTextFilterCriteriaCount");
        if (pureTextFilterCriteriaCount == null)
        {
            return new List<PersistedPureTextFilterCriteria>();
        }
        var pureTextFilterCriterias = new List<PersistedPureTextFilterCriteria>();
        for (int pureTextFilterCriteriaIdx = 0; pureTextFilterCriteriaIdx < pureTextFilterCriteriaCount; pureTextFilterCriteriaIdx++)
        {
            var pureTextFilterIndex = $"_{pureTextFilterCriteriaIdx}";
            var filterId = ReadOnlyPropertyPersistence.ReadString(sizerDevice, key + "PureTextFilterCriteriaId" + pureTextFilterIndex);
            var filterValue = ReadOnlyPropertyPersistence.ReadString(sizerDevice, key + "PureTextFilterTextValue" + pureTextFilterIndex);
            // Both the id and the text must be present; an entry with either one missing is
            // skipped.
            if (filterId != null && filterValue != null)
            {
                pureTextFilterCriterias.Add(new PersistedPureTextFilterCriteria(filterId, filterValue));
            }
        }
        return pureTextFilterCriterias;
    }
}
