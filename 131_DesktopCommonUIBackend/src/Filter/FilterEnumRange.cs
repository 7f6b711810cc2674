using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Filter that keeps the products whose value lies within a range of ordered entries.
/// </summary>
public class FilterEnumRange : FilterBase
{
    public FilterEnumRange()
    {
    }

    public FilterEnumRange(string filterId, UnitGroupId unitGroup, IReadOnlyList<SZDouble> minValueEntries, IReadOnlyList<SZDouble> maxValueEntries)
    {
        FilterId = filterId;
        UnitGroup = unitGroup;
        MinValueEntries = minValueEntries ?? new List<SZDouble>();
        MaxValueEntries = maxValueEntries ?? new List<SZDouble>();
    }

    /// <summary>Unit group of the entries (domain units).</summary>
    public UnitGroupId UnitGroup { get; }

    /// <summary>The values a lower bound can be chosen from, in order.</summary>
    public IReadOnlyList<SZDouble> MinValueEntries { get; } = new List<SZDouble>();

    /// <summary>The values an upper bound can be chosen from, in order.</summary>
    public IReadOnlyList<SZDouble> MaxValueEntries { get; } = new List<SZDouble>();

    /// <summary>Index of the lowest selected entry; -1 means no lower bound.</summary>
    public int SelectedMinIndex { get; set; } = -1;

    /// <summary>Index of the highest selected entry; -1 means no upper bound.</summary>
    public int SelectedMaxIndex { get; set; } = -1;
}
