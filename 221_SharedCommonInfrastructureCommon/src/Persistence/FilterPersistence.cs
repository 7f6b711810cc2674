/*
 * Saves a device's product filter settings as flat properties. For each filter kind there is a
 * count property plus one group of properties per criterion, named with index suffixes and
 * optionally prefixed by a filter key. Storing first deletes the set already saved under the same
 * key, reading its old counts to find each indexed entry, and then writes the selection, range and
 * pure-text criteria. Reading is done by the inherited base class, which the series-deletion
 * methods use to load, edit and save the unkeyed set. Each key gives an independent set, and the
 * empty key is the default set.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence
{
    public class FilterPersistence : ReadOnlyFilterPersistence, IFilterPersistence
    {
        private IPropertyPersistence PropertyPersistence { get; }

        /// <summary>
        /// The same store is handed to the base class, so reads and writes go to one store.
        /// </summary>
        public FilterPersistence(IPropertyPersistence propertyPersistence) : base(propertyPersistence)
        {
            PropertyPersistence = propertyPersistence;
        }

        public void StoreFilters(SizerDevice sizerDevice, PersistedProductFilterSettings filters)
        {
            StoreFiltersWithKey(sizerDevice, filters, string.Empty);
        }

        /// <summary>
        /// Null filters only delete, so passing null clears the set for this key; the three lists
        /// inside non-null filters must be non-null, since their Count is read.
        /// </summary>
        public void StoreFiltersWithKey(SizerDevice sizerDevice, PersistedProductFilterSettings filters, string filterKey)
        {
            // Deleting first removes entries beyond the new counts; for example, three saved
            // criteria replaced by one would otherwise leave indexes 1 and 2 behind.
            DeleteFiltersWithKey(sizerDevice, filterKey);

            if (filters == null)
            {
                return;
            }

            StoreSelectionFilters(sizerDevice, filters.SelectionFilter, filterKey);
            StoreRangeFilters(sizerDevice, filters.RangeFilter, filterKey);
            StorePureTextFilters(sizerDevice, filters.PureTextFilter, filterKey);
        }

        public void DeleteFilters(SizerDevice sizerDevice)
        {
            DeleteFiltersWithKey(sizerDevice, string.Empty);
        }

        /// <summary>
        /// Works only on the unkeyed set: it loads the set, drops each selection criterion with ID
        /// ID_ProductSeries and stores the result, which rewrites the remaining criteria under new
        /// consecutive indexes.
        /// </summary>
        public void DeleteProductSeriesFilter(SizerDevice sizerDevice)
        {
            var filter = RestoreFilters(sizerDevice);
            filter.SelectionFilter.RemoveAll(x => x.CriteriaId == "ID_ProductSeries");
            StoreFilters(sizerDevice, filter);
        }

        /// <summary>
        /// Same load, remove and store cycle, for criteria with ID ID_GearboxSeries.
        /// </summary>
        public void DeleteGearboxSeriesFilter(SizerDevice sizerDevice)
        {
            var filter = RestoreFilters(sizerDevice);
            filter.SelectionFilter.RemoveAll(x => x.CriteriaId == "ID_GearboxSeries");
            StoreFilters(sizerDevice, filter);
        }

        private void DeleteFiltersWithKey(SizerDevice sizerDevice, string filterKey)
        {
            DeleteSelectionFilters(sizerDevice, filterKey);
            DeleteRangeFilters(sizerDevice, filterKey);
            DeletePureTextFilters(sizerDevice, filterKey);
        }

        /// <summary>
        /// Deletion is guided by the saved criteria count; if that count property is missing, the
        /// method returns and no indexed entry is touched.
        /// </summary>
        private void DeleteSelectionFilters(SizerDevice sizerDevice, string key)
        {
            // A non-empty key becomes a prefix with an underscore, so "Drive" gives
            // "Drive_SelectFilterCriteriaCount", while the empty key gives
            // "SelectFilterCriteriaCount".
            if (!string.IsNullOrEmpty(key))
            {
                key += "_";
            }

            var numberronOfFilters = PropertyPersistence.ReadInt(sizerDevice, key + "SelectFilterCriteriaCount");
            if (!numberronOfFilters.HasValue)
            {
                return;
            }

            PropertyPersistence.DeleteInt(sizerDevice,  key + "SelectFilterCriteriaCount");

            for (var filterIndex = 0; filterIndex < numberronOfFilters; filterIndex++)
            {
                var postfix = $"_{filterIndex}";
                PropertyPersistence.DeleteString(sizerDevice,
                    key + "SelectFilterCriteriaId" + postfix);

                var numberOfFilterValues = key + "SelectFilterSelectionsCount" +
                                           postfix;
                // A criterion's selections are deleted only when that criterion's own selection
                // count was saved.
                if (PropertyPersistence.ReadInt(sizerDevice,
                        numberOfFilterValues) is var numberOfSelections &&
                    numberOfSelections.HasValue)
                {
                    PropertyPersistence.DeleteInt(sizerDevice, numberOfFilterValues);

                    for (var valueIndex = 0;
                         valueIndex < numberOfSelections.Value;
                         valueIndex++)
                    {
                        // Selection j of criterion i lives under the suffix _i_j; for example,
                        // criterion 1, selection 2 uses _1_2.
                        var indices = $"_{filterIndex}_{valueIndex}";
                        PropertyPersistence.DeleteString(sizerDevice,
                            key + "SelectFilterSelection" +
                            indices);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all five properties of each range criterion, including min and max values that
        /// may never have been written.
        /// </summary>
        private void DeleteRangeFilters(SizerDevice sizerDevice, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                key += "_";
            }

            var numberronOfFilters = PropertyPersistence.ReadInt(sizerDevice,
                key + "RangeFilterCriteriaCount");
            if (!numberronOfFilters.HasValue)
            {
                return;
            }

            PropertyPersistence.DeleteInt(sizerDevice, key + "RangeFilterCriteriaCount");

            for (var filterIndex = 0; filterIndex < numberronOfFilters; filterIndex++)
            {
                var postfix = $"_{filterIndex}";
                PropertyPersistence.DeleteString(sizerDevice,
                    key + "RangeFilterCriteriaId" + postfix);
                PropertyPersistence.DeleteEnum(sizerDevice,
                    key + "RangeFilterMinValueUserUnitId" + postfix);
                PropertyPersistence.DeleteSZDouble(sizerDevice,
                    key + "RangeFilterMinValue" + postfix);
                PropertyPersistence.DeleteEnum(sizerDevice,
                    key + "RangeFilterMaxValueUserUnitId" + postfix);
                PropertyPersistence.DeleteSZDouble(sizerDevice,
                    key + "RangeFilterMaxValue" + postfix);
            }
        }

        private void DeletePureTextFilters(SizerDevice sizerDevice, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                key += "_";
            }

            var numberronOfFilters = PropertyPersistence.ReadInt(sizerDevice,
                key + "PureTextFilterCriteriaCount");
            if (!numberronOfFilters.HasValue)
            {
                return;
            }

            PropertyPersistence.DeleteInt(sizerDevice, key + "PureTextFilterCriteriaCount");

            for (var filterIndex = 0; filterIndex < numberronOfFilters; filterIndex++)
            {
                var postfix = $"_{filterIndex}";
                PropertyPersistence.DeleteString(sizerDevice,
                    key + "PureTextFilterCriteriaId" + postfix);
                // Text values are written as strings in the store method and deleted here as
                // strings.
                PropertyPersistence.DeleteString(sizerDevice,
                    key + "PureTextFilterTextValue" + postfix);
            }
        }

        /// <summary>
        /// Writes each criterion's ID, its selection count and its selections, then the criteria
        /// count.
        /// </summary>
        private void StoreSelectionFilters(SizerDevice sizerDevice,
            List<PersistedSelectionFilterCriteria> selectionFilter, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                key += "_";
            }

            int criteriaCounter = selectionFilter.Count;

            for (int i = 0; i < criteriaCounter; i++)
            {
                var postFix = $"_{i}";
                PropertyPersistence.WriteString(sizerDevice, key + "SelectFilterCriteriaId" + postFix,
                    selectionFilter[i].CriteriaId);
                PropertyPersistence.WriteInt(sizerDevice, key + "SelectFilterSelectionsCount" + postFix,
                    selectionFilter[i].SelectedValues.Count);

                for (int j = 0; j < selectionFilter[i].SelectedValues.Count; j++)
                {
                    var indices = $"_{i}_{j}";
                    PropertyPersistence.WriteString(sizerDevice,
                        key + "SelectFilterSelection" + indices,
                        selectionFilter[i].SelectedValues[j]);
                }
            }

            // An empty list still writes a count of 0, so a later delete finds the count property.
            PropertyPersistence.WriteInt(sizerDevice, key + "SelectFilterCriteriaCount", criteriaCounter);
        }

        /// <summary>
        /// Unit IDs are always written, while min and max values are written only when set, so an
        /// unset bound leaves no value property.
        /// </summary>
        private void StoreRangeFilters(SizerDevice sizerDevice,
            List<PersistedRangeFilterCriteria> rangeFilter, string key)
        {
            var criteriaCounter = 0;

            if (!string.IsNullOrEmpty(key))
            {
                key += "_";
            }

            criteriaCounter = rangeFilter.Count;

            for (var i = 0; i < criteriaCounter; i++)
            {
                var postFix = $"_{i}";
                PropertyPersistence.WriteString(sizerDevice, key + "RangeFilterCriteriaId" + postFix,
                    rangeFilter[i].CriteriaId);
                PropertyPersistence.WriteEnum<UnitId>(sizerDevice,
                    key + "RangeFilterMinValueUserUnitId" + postFix,
                    rangeFilter[i].MinValueUserUnitId);

                if (rangeFilter[i].MinValue.HasValue)
                {
                    PropertyPersistence.WriteSZDouble(sizerDevice,
                        key + "RangeFilterMinValue" + postFix, rangeFilter[i].MinValue.Value);
                }

                PropertyPersistence.WriteEnum<UnitId>(sizerDevice,
                    key + "RangeFilterMaxValueUserUnitId" + postFix,
                    rangeFilter[i].MaxValueUserUnitId);

                if (rangeFilter[i].MaxValue.HasValue)
                {
                    PropertyPersistence.WriteSZDouble(sizerDevice,
                        key + "RangeFilterMaxValue" + postFix, rangeFilter[i].MaxValue.Value);
                }
            }

            PropertyPersistence.WriteInt(sizerDevice, key + "RangeFilterCriteriaCount", criteriaCounter);
        }

        private void StorePureTextFilters(SizerDevice sizerDevice,
            List<PersistedPureTextFilterCriteria> pureTextFilter, string key)
        {

            if (!string.IsNullOrEmpty(key))
            {
                key += "_";
            }

            int criteriaCounter = pureTextFilter.Count;

            for (int i = 0; i < criteriaCounter; i++)
            {
                var postFix = $"_{i}";
                PropertyPersistence.WriteString(sizerDevice,
                    key + "PureTextFilterCriteriaId" + postFix,
                    pureTextFilter[i].CriteriaId);
                // A null or empty text value leaves only the criterion ID stored.
                if (!string.IsNullOrEmpty(pureTextFilter[i].TextValue))
                {
                    PropertyPersistence.WriteString(sizerDevice,
                        key + "PureTextFilterTextValue" + postFix,
                        pureTextFilter[i].TextValue);
                }
            }

            PropertyPersistence.WriteInt(sizerDevice, key + "PureTextFilterCriteriaCount", criteriaCounter);
        }
    }
}
