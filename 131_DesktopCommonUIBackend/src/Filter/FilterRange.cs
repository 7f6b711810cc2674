using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Filter that keeps the products whose value lies within a range.
/// </summary>
public class FilterRange : FilterBase
{
    /// <summary>Lower bound in domain units; null means no lower bound.</summary>
    public SZDouble? MinValue { get; set; }

    /// <summary>Unit the user entered the lower bound in.</summary>
    public UnitId MinValueUserUnitId { get; set; }

    /// <summary>Upper bound in domain units; null means no upper bound.</summary>
    public SZDouble? MaxValue { get; set; }

    public UnitId MaxValueUserUnitId { get; set; }

    public UnitGroupId UnitGroup { get; set; }
}
