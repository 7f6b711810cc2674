// Missing type written from its callers (RackItemViewModelFactory and its 24 V subclass): where an item sits in the rack.
namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Row and column of a rack item, and whether it is the last one of its row.
/// </summary>
public sealed record PositionInfo(int RowIndex, int ColumnIndex, bool IsLastInRow);
