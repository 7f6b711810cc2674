using System.Collections.Generic;

namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Filter that keeps the products whose value is one of the selected entries.
/// </summary>
public class FilterEnumSelect : FilterBase
{
    public FilterEnumSelect(string filterId, IReadOnlyList<FilterEntry> filterEntries)
    {
        FilterId = filterId;
        FilterEntries = filterEntries ?? new List<FilterEntry>();
    }

    /// <summary>The selectable entries; the selected ones make up the filter criteria.</summary>
    public IReadOnlyList<FilterEntry> FilterEntries { get; }

    /// <summary>Clears the selection of every entry.</summary>
    public void DeactivateAllFilterEntries()
    {
        foreach (FilterEntry entry in FilterEntries)
        {
            entry.IsSelected = false;
        }
    }

    /// <summary>Selects the entries whose ids the stored criterion lists; the others are cleared.</summary>
    public static void SetFilterFromSelectionCriteria(FilterEnumSelect filter, Shared.Common.DomainModel.Commons.ProductFilter.SelectionFilterCriteria criteria)
    {
        foreach (FilterEntry entry in filter.FilterEntries)
        {
            entry.IsSelected = criteria?.SelectedValues?.Contains(entry.FilterEntryId) == true;
        }
    }
}
