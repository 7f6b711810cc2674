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
}
