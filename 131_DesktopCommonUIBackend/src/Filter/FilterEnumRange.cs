namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Filter that keeps the products whose value lies within a range of ordered entries.
/// </summary>
public class FilterEnumRange : FilterBase
{
    /// <summary>Index of the lowest selected entry; -1 means no lower bound.</summary>
    public int SelectedMinIndex { get; set; } = -1;

    /// <summary>Index of the highest selected entry; -1 means no upper bound.</summary>
    public int SelectedMaxIndex { get; set; } = -1;
}
