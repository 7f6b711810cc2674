using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Filter that keeps the products whose value lies within a range.
/// </summary>
public class FilterRange : FilterBase
{
    public FilterRange()
    {
    }

    public FilterRange(string filterId, UnitGroupId unitGroup)
    {
        FilterId = filterId;
        UnitGroup = unitGroup;
    }

    /// <summary>Lower bound in domain units; null means no lower bound.</summary>
    public SZDouble? MinValue { get; set; }

    /// <summary>Unit the user entered the lower bound in.</summary>
    public UnitId MinValueUserUnitId { get; set; }

    /// <summary>Upper bound in domain units; null means no upper bound.</summary>
    public SZDouble? MaxValue { get; set; }

    public UnitId MaxValueUserUnitId { get; set; }

    public UnitGroupId UnitGroup { get; set; }

    // The bounds the filter's view offers (141's converter filters set them, 142's view models read them).
    public double? MinLimit { get; set; }

    public double? MaxLimit { get; set; }
}
