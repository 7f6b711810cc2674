/*
 * Describes one category of smart filters: its name, lookup keys, comment, visibility, type
 * strings, sort direction and the criteria it holds. Every value is set once by the constructor;
 * afterwards only FilterCriteria and PmdProductGroupId can be reassigned.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.SmartFilters
{
    public class SmartFilterCategory
    {
        #region nested types

        public enum SmartFilterCategoryVisibility
        {
            Always,
            Optional,

            // Members that 016 uses (another version of this enum); added after the existing ones.
            UserFilter
        }

        public enum SortingDirection
        {
            None,
            Ascending,
            Descending,
        }

        #endregion nested types

        /// <summary>
        /// The name is the first parameter but is assigned last. No assignment reads another
        /// property, so the order of the assignments has no effect.
        /// </summary>
        public SmartFilterCategory(string name, string pmdTak, string pmdProductGroupId, string comment, SmartFilterCategoryVisibility categoryVisibility, string categoryType, string selectionType, SortingDirection sorting, IEnumerable<ISmartFilterCriterion> filterCriteria)
        {
            PmdTak           = pmdTak;
            PmdProductGroupId = pmdProductGroupId;
            Comment          = comment;
            CategoryVisibility    = categoryVisibility;
            CategoryType     = categoryType;
            SelectionType    = selectionType;
            Sorting          = sorting;
            FilterCriteria   = filterCriteria;
            Name             = name;
        }


        public string CategoryType { get; }

        public SmartFilterCategoryVisibility CategoryVisibility { get; }

        public string Comment { get; }

        /// <summary>
        /// Holds the sequence passed in as the same reference, not a copy, and a setter can later
        /// replace it with a different criteria set.
        /// </summary>
        public IEnumerable<ISmartFilterCriterion> FilterCriteria { get; set; }

        public string Name { get; }
        
        public string PmdProductGroupId { get; set; }

        public string PmdTak { get; }

        public string SelectionType { get; }

        public SortingDirection Sorting { get; }
    }
}
