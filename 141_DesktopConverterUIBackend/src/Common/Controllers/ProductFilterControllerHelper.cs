/*
 * Turns UI filter controls into product filter criteria, returning null when a filter imposes no
 * restriction. The unit lookup object is created once and shared by all calls.
 */
using Desktop.Common.UI.Backend.Filter;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Siemens.Sizer.UnitHandling;

namespace Desktop.Converter.UI.Backend.Common.Controllers
{
    public static class ProductFilterControllerHelper
    {
        private static readonly Siemens.Sizer.UnitHandling.Interfaces.IUnitGroupInfo UnitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();
        /// <summary>
        /// Collects the ids of selected entries in their listed order. For example, entries A
        /// (selected), B and C (selected) give a criterion with [A, C]. With none selected it
        /// returns null.
        /// </summary>
        internal static SelectionFilterCriteria? GetCriteriaFromFilter(FilterEnumSelect filter)
        {
            List<string?> selectedIds = [];
            foreach (var entry in filter.FilterEntries)
            {
                if (entry.IsSelected)
                {
                    selectedIds.Add(entry.FilterEntryId);
                }
            }

            if (0 < selectedIds.Count)
            {
                return new SelectionFilterCriteria(filter.FilterId, selectedIds);
            }

            return null;
        }

        /// <summary>
        /// A unit equal to the group's default UI unit counts as unset (0). The criterion is built
        /// only if a bound or a non-default unit is present, but it still carries the filter's
        /// original unit ids.
        /// </summary>
        internal static RangeFilterCriteria? GetCriteriaFromRangeFilter(FilterRange filter)
        {
            var minUnit = filter.MinValueUserUnitId;
            if (filter.MinValueUserUnitId == UnitGroupInfo.GetDefaultUnit4Ui(filter.UnitGroup))
            {
                minUnit = 0;
            }

            var maxUnit = filter.MaxValueUserUnitId;
            if (filter.MaxValueUserUnitId == UnitGroupInfo.GetDefaultUnit4Ui(filter.UnitGroup))
            {
                maxUnit = 0;
            }

            if (filter.MinValue != null || minUnit != 0 ||
                filter.MaxValue != null || maxUnit != 0)
            {
                return new RangeFilterCriteria(filter.FilterId, filter.MinValue, filter.MinValueUserUnitId, filter.MaxValue, filter.MaxValueUserUnitId);
            }

            return null;
        }
    }
}
