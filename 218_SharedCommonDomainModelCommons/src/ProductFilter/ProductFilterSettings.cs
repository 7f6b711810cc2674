using Newtonsoft.Json;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.DomainModel.Commons.ProductFilter
{
    /// <summary>
    /// Product Filter Settings in a generic way consisting of text filter values and range filter values
    /// </summary>
    public class ProductFilterSettings : EqualityComparerBase<ProductFilterSettings>, ICloneable<ProductFilterSettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductFilterSettings"/> class.
        /// </summary>
        /// <param name="selectionFilter">  The text filter. </param>
        /// <param name="rangeFilter"> The range filter. </param>
        /// <param name="pureTextFilters"> The abstract Textfilter. </param>
        [JsonConstructor]
        public ProductFilterSettings(List<SelectionFilterCriteria> selectionFilter, List<RangeFilterCriteria> rangeFilter, List<PureTextFilterCriteria> pureTextFilters)
        {
            // The lists are stored as given, not copied, and any of them may be null. Every member
            // below checks for null before use.
            SelectionFilter = selectionFilter;
            RangeFilter = rangeFilter;
            PureTextFilter = pureTextFilters;
        }

        /// <summary>
        /// Gets the text filter criteria.
        /// </summary>
        public List<SelectionFilterCriteria> SelectionFilter { get; }

        /// <summary>
        /// Gets the range filter criteria.
        /// </summary>
        public List<RangeFilterCriteria> RangeFilter { get; }
        /// <summary>
        /// Abstract text filter.
        /// </summary>
        public List<PureTextFilterCriteria> PureTextFilter { get; }

        /// <summary>
        /// Gets the suitability on the chosen base type.
        /// </summary>
        public List<BaseTypeSuitabilityFilters> Suitability
        {
            get
            {
                var suitability = new List<BaseTypeSuitabilityFilters>();

                // The suitability entries are looked up by the Suitability criteria id. With
                // several criteria sharing that id, only the first one found is read.
                var filterCriteria = this.SelectionFilter?.Find(x => x.CriteriaId == FilterCriteria.FilterID_Suitability);

                if (filterCriteria?.SelectedValues != null)
                {
                    bool filterForSuitables = false;
                    bool filterForNonSuitables = false;
                    foreach (string selectedValue in filterCriteria.SelectedValues)
                    {
                        if (selectedValue == FilterCriteria.FilterEntry_SuitablesOnly)
                        {
                            filterForSuitables = true;
                        }
                        else if (selectedValue == FilterCriteria.FilterEntry_NonSuitablesOnly)
                        {
                            filterForNonSuitables = true;
                        }
                    }

                    // The result always lists Suitables before NonSuitables, whatever order the
                    // entries were selected in, and each appears at most once even if selected
                    // twice.
                    if (filterForSuitables)
                    {
                        suitability.Add(BaseTypeSuitabilityFilters.Suitables);
                    }

                    if (filterForNonSuitables)
                    {
                        suitability.Add(BaseTypeSuitabilityFilters.NonSuitables);
                    }
                }

                // if no suitability entry is selected, the list is empty.
                return suitability;
            }
        }

        /// <summary>
        /// Gets the thermal utilization on the chosen base type. For ET200s there is no thermal utilization available, so for that
        /// product family these properties will return "null".
        /// </summary>
        public RangeFilterCriteria ThermalUtilization => RangeFilter?.Find(x => x.CriteriaId == FilterCriteria.FilterID_ThermalUtilization);

        /// <summary>
        /// Creates a clone of the current object instance.
        /// </summary>
        /// <returns>
        /// a clone of the current object instance.
        /// </returns>
        public ProductFilterSettings Clone()
        {
            // A null list stays null in the copy rather than becoming empty, so Equals, which
            // separates null from empty, still matches the original.
            List<SelectionFilterCriteria> textFilterCopy = null;

            if (SelectionFilter != null)
            {
                textFilterCopy = new List<SelectionFilterCriteria>(SelectionFilter.Count);

                foreach (var item in SelectionFilter)
                {
                    // The cast is required because the criterion Clone methods hide the base Clone
                    // and return object. Since that base Clone is not virtual, calling through a
                    // FilterCriteria reference would return a plain FilterCriteria instead.
                    textFilterCopy.Add((SelectionFilterCriteria)item.Clone());
                }
            }

            List<RangeFilterCriteria> rangeFilterCopy = null;

            if (RangeFilter != null)
            {
                rangeFilterCopy = new List<RangeFilterCriteria>(RangeFilter.Count);

                foreach (var item in RangeFilter)
                {
                    rangeFilterCopy.Add((RangeFilterCriteria)item.Clone());
                }
            }

            List<PureTextFilterCriteria> pureTextFilterCopy = null;

            if (PureTextFilter != null)
            {
                pureTextFilterCopy = new List<PureTextFilterCriteria>(PureTextFilter.Count);

                foreach (var item in PureTextFilter)
                {
                    pureTextFilterCopy.Add((PureTextFilterCriteria)item.Clone());
                }
            }

            return new ProductFilterSettings(textFilterCopy, rangeFilterCopy, pureTextFilterCopy);
        }

        /// <summary>
        /// When just comparing the required members of the object with another one.
        /// </summary>
        public override bool Equals(object obj)
        {
            ProductFilterSettings productFilterSettings = obj as ProductFilterSettings;
            if (productFilterSettings == null)
            {
                return false;
            }

            // A null list and an empty list count as different in each of the three comparisons
            // below.
            bool equal = true;

            // when both collections are null, these are also equal
            if (this.SelectionFilter == null && productFilterSettings.SelectionFilter == null)
            {
                equal = true;
            }
            else if (this.SelectionFilter == null || productFilterSettings.SelectionFilter == null)
            {
                equal = false;
            }
            else
            {
                // compare text filter settings.
                // the filter values are compared without order which means that the filter values need to be ordered first.
                // assuming the text filters will always be directly comparible (without a dictionary), ordering them by the filter id.
                var modifiedFilterCriteria = this.SelectionFilter.OrderBy(x => x.CriteriaId);
                var compareToFilterCriteria = productFilterSettings.SelectionFilter.OrderBy(x => x.CriteriaId);
                // Sorting by id and then comparing item by item assumes ids are unique within the
                // list. With duplicate ids the sort keeps their original order, so two lists
                // holding the same items in a different order can compare unequal.
                equal = modifiedFilterCriteria.SequenceEqual(compareToFilterCriteria);
            }

            if (!equal)
            {
                return false;
            }

            // when both collections are null, these are also equal
            if (this.RangeFilter == null && productFilterSettings.RangeFilter == null)
            {
                equal = true;
            }
            else if (this.RangeFilter == null || productFilterSettings.RangeFilter == null)
            {
                equal = false;
            }
            else
            {
                // compare range filter settings.
                // the filter values are compared without order which means that the filter values need to be ordered first.
                // assuming the range filters will always be directly comparible (without a dictionary), ordering them by the filter id.
                var modifiedRangeFilterCriteria = this.RangeFilter.OrderBy(x => x.CriteriaId);
                var compareToRangeFilterCriteria = productFilterSettings.RangeFilter.OrderBy(x => x.CriteriaId);
                equal = modifiedRangeFilterCriteria.SequenceEqual(compareToRangeFilterCriteria);
            }

            if (!equal)
            {
                return false;
            }

            // when both collections are null, these are also equal
            if (this.PureTextFilter == null && productFilterSettings.PureTextFilter == null)
            {
                equal = true;
            }
            else if (this.PureTextFilter == null || productFilterSettings.PureTextFilter == null)
            {
                equal = false;
            }
            else
            {
                // compare pure text filter settings.
                // the filter values are compared without order which means that the filter values need to be ordered first.
                // ordering them by the filter id and then by the text value.
                var modifiedTextFilterCriteria = this.PureTextFilter.OrderBy(x => x.CriteriaId).ThenBy(x => x.TextValue);
                // The sort also uses the text value because text criteria may repeat an id.
                // Sorting on both makes the comparison independent of order even then.
                var compareToTextFilterCriteria = productFilterSettings.PureTextFilter.OrderBy(x => x.CriteriaId).ThenBy(x => x.TextValue);
                equal = modifiedTextFilterCriteria.SequenceEqual(compareToTextFilterCriteria);
            }

            return equal;
        }

        /// <copydoc cref="M:System.Object.GetHashCode" />
        public override int GetHashCode()
        {
            // The item hashes of each list are summed, so the result does not depend on list
            // order, matching Equals, which ignores order.
            HashCode filterCriteria = new HashCode();
            int listHash = 0;
            if (SelectionFilter != null)
            {
                foreach (var item in SelectionFilter)
                {
                    listHash = unchecked(listHash + (item?.GetHashCode() ?? 0));
                }
            }
            filterCriteria.Add(listHash);
            listHash = 0;
            if (RangeFilter != null)
            {
                foreach (var item in RangeFilter)
                {
                    listHash = unchecked(listHash + (item?.GetHashCode() ?? 0));
                }
            }
            filterCriteria.Add(listHash);
            listHash = 0;
            if (PureTextFilter != null)
            {
                foreach (var item in PureTextFilter)
                {
                    listHash = unchecked(listHash + (item?.GetHashCode() ?? 0));
                }
            }
            filterCriteria.Add(listHash);

            return filterCriteria.ToHashCode();
        }

        /// <summary>
        /// Gets the number of Active Filter
        /// </summary>
        /// <returns>The number of active filters.</returns>
        public int GetActiveFilterCount()
        {
            // Each selected value counts as one active filter, not each selection criterion. For
            // example, one criterion with 3 selected values plus one bounded range gives 4. A
            // criterion with an empty selection adds 0.
            int resultCount = 0;

            // Count Text Filter
            if (SelectionFilter != null)
            {
                foreach (var item in SelectionFilter)
                {
                    resultCount += item.SelectedValues.Count;
                }
            }

            // Count Range Filter
            if (RangeFilter != null)
            {
                foreach (var item in RangeFilter)
                {
                    // A range counts once whether one bound or both are set; a range with no
                    // bounds adds nothing.
                    if (item.MinValue.HasValue || item.MaxValue.HasValue)
                    {
                        resultCount++;
                    }
                }
            }

            // Count pure Text Filter
            if (PureTextFilter != null)
            {
                foreach (var item in PureTextFilter)
                {
                    if (!string.IsNullOrEmpty(item.TextValue))
                    {
                        resultCount++;
                    }
                }
            }

            return resultCount;
        }
    }
}
