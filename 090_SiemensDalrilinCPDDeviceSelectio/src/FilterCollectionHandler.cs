using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Handler for defining and sorting device filter criteria
    /// </summary>
    public class FilterCollectionHandler
    {
        /// <summary>
        /// Gets or sets the ProductGroup
        /// </summary>
        public PmdProductGroup ProductGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the list of filter criteria
        /// </summary>
        public IList<IFilterCriteria> Filters
        {
            get;
            set;
        }

        /// <summary>
        /// Adds a filter criteria string type
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">String property value for comparison</param>
        public void AddString(PmdName pmdName, PmdCompareCondition compareCondition, string compareValue)
        {
            var value = new PmdValue(compareValue);
            this.AddFilter(pmdName, compareCondition, value);
        }

        /// <summary>
        /// Adds a filter criteria string type allowing a special character sign before the string
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">String property value for comparison</param>
        /// <param name="specialCharacter">Special character sign before the string</param>
        public void AddStringSpecialCharacter(PmdName pmdName, PmdCompareCondition compareCondition, string compareValue, string specialCharacter)
        {
            var value = new PmdValue(compareValue);
            // Both the plain value and the value with the special character prefixed go into one
            // criteria, so a device matches with or without the sign. Example: "5" with "<" yields
            // the values "5" and "<5".
            var prefixedValue = new PmdValue(specialCharacter + compareValue);
            this.AddFilter(pmdName, compareCondition, new List<PmdValue> { value, prefixedValue });
        }

        /// <summary>
        /// Adds a filter criteria integer type
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Integer property value for comparison</param>
        /// <param name="ignore">True, if this filter should be ignored</param>
        public void AddInt(PmdName pmdName, PmdCompareCondition compareCondition, int compareValue, bool ignore = false)
        {
            // When ignore is true nothing is added, so callers can pass an optional criterion
            // without branching.
            if (!ignore)
            {
                var value = new PmdValue(compareValue);
                this.AddFilter(pmdName, compareCondition, value);
            }
        }

        /// <summary>
        /// Adds a filter criteria integer type
        /// </summary>
        /// <param name="pmdNames">PmdName list of properties to check</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Integer property value for comparison</param>
        public void AddInt(IList<PmdName> pmdNames, PmdCompareCondition compareCondition, int compareValue)
        {
            var value = new PmdValue(compareValue);
            this.AddFilter(pmdNames, compareCondition, value);
        }

        /// <summary>
        /// Adds a filter criteria double type
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Double property value for comparison</param>
        /// <param name="ignore">True, if this filter should be ignored</param>
        public void AddDouble(PmdName pmdName, PmdCompareCondition compareCondition, double compareValue, bool ignore = false)
        {
            if (!ignore)
            {
                var value = new PmdValue(compareValue);
                this.AddFilter(pmdName, compareCondition, value);
            }
        }

        /// <summary>
        /// Adds a filter criteria bool type
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Bool property value for comparison</param>
        public void AddBool(PmdName pmdName, PmdCompareCondition compareCondition, bool compareValue)
        {
            var value = new PmdValue(compareValue);
            this.AddFilter(pmdName, compareCondition, value);
        }

        /// <summary>
        /// Adds a filter criteria enum type
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Enum property value for comparison</param>
        /// <param name="ignore">True, if this filter should be ignored</param>
        public void AddEnum(PmdName pmdName, PmdCompareCondition compareCondition, Enum compareValue, bool ignore = false)
        {
            if (!ignore)
            {
                var value = new PmdValue(compareValue);
                this.AddFilter(pmdName, compareCondition, value);
            }
        }

        /// <summary>
        /// Adds a filter criteria with multiple enum compare values
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValues">List of Enum values for comparison</param>
        public void AddEnum(PmdName pmdName, PmdCompareCondition compareCondition, IList<Enum> compareValues)
        {
            // This path skips the type check done by CreateFilter; the enum list goes into the
            // criteria as given.
            var filterCriteria = new BaseFilterCriteria(PmdProducts.GetPmdDescr(this.ProductGroup, pmdName), compareCondition, compareValues);

            // Filters must be assigned before any Add call; the handler never creates the list
            // itself.
            this.Filters.Add(filterCriteria);
        }

        /// <summary>
        /// Adds a filter criteria to the type list
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Property value for comparison</param>
        public void AddFilter(PmdName pmdName, PmdCompareCondition compareCondition, PmdValue compareValue)
        {
            // CreateFilter throws if the property type and the value type differ, so nothing is
            // added in that case.
            BaseFilterCriteria filterCriteria = this.CreateFilter(pmdName, compareCondition, compareValue);
            this.Filters.Add(filterCriteria);
        }

        /// <summary>
        /// Adds a filter criteria with a list of pmdnames and one given compare value wich is added for each pmdname if the pmd types match
        /// </summary>
        /// <param name="pmdNames">PmdName list of properties to check</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Property value for comparison</param>
        public void AddFilter(IList<PmdName> pmdNames, PmdCompareCondition compareCondition, PmdValue compareValue)
        {
            // An empty list is rejected because the first matching name becomes the primary
            // descriptor of the criteria.
            ArgumentNullException.ThrowIfNull(pmdNames, nameof(pmdNames));

            if (pmdNames.Count == 0)
            {
                throw new ArgumentException("pmd name list is empty", nameof(pmdNames));
            }

            BaseFilterCriteria filterCriteria = null;
            // Names unknown to the product group are skipped; the first known name creates the
            // criteria and every later known name is added as an alternative property for the same
            // value.
            foreach (PmdName pmdName in pmdNames)
            {
                PmdDescr pmdDescr = PmdProducts.GetPmdDescr(this.ProductGroup, pmdName);
                if (pmdDescr != null)
                {
                    if (filterCriteria == null)
                    {
                        filterCriteria = this.CreateFilter(pmdName, compareCondition, compareValue);
                    }
                    else
                    {
                        // Alternatives are added without a type check; only the first name is
                        // checked against the compare value type.
                        filterCriteria.AlternativePmdDescrs.Add(pmdDescr);
                    }
                }
            }

            // If no name resolves to a descriptor, filterCriteria is still null at this point and
            // nothing is added to the list.
            if (filterCriteria != null)
            {
                this.Filters.Add(filterCriteria);
            }
        }

        /// <summary>
        /// Adds a filter criteria to the type list with GetDeviceValue delegate, that returns a device value based on group (for comparison)
        /// </summary>
        /// <param name="getDeviceValue">delegate that returns a device value based on group (for comparison)</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">Property compare value for comparison</param>
        public void AddFilter(GetDeviceValueDelegate getDeviceValue, PmdCompareCondition compareCondition, PmdValue compareValue)
        {
            BaseFilterCriteria filterCriteria = new BaseFilterCriteria(getDeviceValue, compareCondition, compareValue);
            this.Filters.Add(filterCriteria);
        }

        /// <summary>
        /// Adds a filter criteria to the type list
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValues">List of Property values for comparison</param>
        public void AddFilter(PmdName pmdName, PmdCompareCondition compareCondition, IList<PmdValue> compareValues)
        {
            // An empty list is reported with the same exception type as a null list.
            if (compareValues == null || compareValues.Count <= 0)
            {
                throw new ArgumentNullException(nameof(compareValues));
            }

            PmdDescr pmdDescr = PmdProducts.GetPmdDescr(this.ProductGroup, pmdName);
            // Only the first value's type is compared with the property type; when they differ the
            // filter is left out without an error.
            if (pmdDescr.Type == compareValues[0].Type)
            {
                var filterCriteria = new BaseFilterCriteria(pmdDescr, compareCondition, compareValues);
                this.Filters.Add(filterCriteria);
            }
        }

        /// <summary>
        /// Adds a filter criteria to the type list with given customValues and a dsDoCustomFilter delegate
        /// compareCondition must be PmdCompareCondition.Custom
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">PmdCompareCondition.Custom, determines, that custom filter is applicable</param>
        /// <param name="customValues">List of custom Property values for comparison</param>
        /// <param name="doCustomFilter">Delegate, that will be called for each searched device with given custom values </param>
        public void AddFilter(PmdName pmdName, PmdCompareCondition compareCondition, IList<object> customValues, DoCustomFilterDelegate doCustomFilter)
        {
            ArgumentNullException.ThrowIfNull(customValues, nameof(customValues));

            // Other conditions may be passed without a delegate; only Custom requires one.
            if (compareCondition == PmdCompareCondition.Custom && doCustomFilter == null)
            {
                throw new ArgumentNullException(nameof(doCustomFilter));
            }

            var filterCriteria = new BaseFilterCriteria(PmdProducts.GetPmdDescr(this.ProductGroup, pmdName), compareCondition, customValues, doCustomFilter);
            this.Filters.Add(filterCriteria);
        }

        /// <summary>
        /// Creates a filter criteria 
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValue">PmdValue for comparison</param>
        /// <returns>new FilterCriteria object</returns>
        public BaseFilterCriteria CreateFilter(PmdName pmdName, PmdCompareCondition compareCondition, PmdValue compareValue)
        {
            ArgumentNullException.ThrowIfNull(compareValue, nameof(compareValue));

            PmdDescr descr = PmdProducts.GetPmdDescr(this.ProductGroup, pmdName);

            // Unlike the list overload of AddFilter, a type mismatch here throws instead of being
            // ignored.
            if (descr.Type != compareValue.Type)
            {
                throw new InvalidOperationException("AddFilter: PmdValue and Comparevale have different types (" + 
                    descr.Type.ToString() + " vs " + compareValue.Type.ToString());
            }

            var filterCriteria = new BaseFilterCriteria(descr, compareCondition, compareValue);
            return filterCriteria;
        }

        /// <summary>
        /// create a filter criteria 
        /// </summary>
        /// <param name="pmdName">PrimaryKey of the device</param>
        /// <param name="compareCondition">Comparison operator</param>
        /// <param name="compareValues">List of PmdValues for comparison</param>
        /// <returns>new FilterCriteria object</returns>
        public BaseFilterCriteria CreateFilter(PmdName pmdName, PmdCompareCondition compareCondition, IList<PmdValue> compareValues)
        {
            ArgumentNullException.ThrowIfNull(compareValues, nameof(compareValues));

            PmdDescr descr = PmdProducts.GetPmdDescr(this.ProductGroup, pmdName);

            // An empty list throws here on index 0; a null first element gives a null type, which
            // never equals the descriptor type and so throws the mismatch exception.
            if (descr.Type != compareValues[0]?.Type)
            {
                throw new InvalidOperationException("AddFilter: PmdValue and Comparevale have different types (" + 
                    descr.Type.ToString() + " vs " + $"{compareValues[0]?.Type}");
            }

            var filterCriteria = new BaseFilterCriteria(descr, compareCondition, compareValues);
            return filterCriteria;
        }
    }
}
