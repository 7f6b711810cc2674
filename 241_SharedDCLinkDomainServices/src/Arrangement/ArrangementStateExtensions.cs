using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Questions the arrangement operations ask about a layout state and its selection.
/// </summary>
public static class ArrangementStateExtensions
{
    /// <summary>
    /// True when the layout holds a chassis unit.
    /// </summary>
    public static bool IsChassisArrangement(this ArrangementState state)
        => state.Items.SelectMany(x => x).Any(x => x.TypeInfo?.TypeOfConstruction.IsChassis() == true);

    /// <summary>
    /// True when the layout holds a combi unit.
    /// </summary>
    public static bool HasCombiItem(this ArrangementState state)
        => state.Items.SelectMany(x => x).Any(x => x.TypeInfo?.TypeOfConstruction.IsCombi() == true);

    /// <summary>
    /// The selected item, or null without a selection or when the selected id is not in the layout.
    /// </summary>
    public static ArrangementItem? GetSelectedItem(this ArrangementState state)
        => state.Selection is null
            ? null
            : state.Items.SelectMany(x => x).FirstOrDefault(x => x.Id == state.Selection.ItemId);

    public static bool IsSelectedItemTypeAnyOf(this ArrangementState state, params ArrangementItemType[] types)
        => state.GetSelectedItem() is { } item && types.Contains(item.TypeInfo.MainType);

    /// <summary>
    /// True when the layout has more than one row.
    /// </summary>
    public static bool IsMultiLine(this ArrangementState state) => state.Items.Count > 1;

    public static bool IsFirstItemOfRowSelected(this ArrangementState state)
        => state.Selection is not null && state.Selection.ColumnIndex == 0;

    public static bool IsLastItemOfRowSelected(this ArrangementState state)
        => state.Selection is not null
           && state.Selection.RowIndex < state.Items.Count
           && state.Selection.ColumnIndex == state.Items[state.Selection.RowIndex].Count - 1;

    /// <summary>
    /// True when the item left of the selection (same row) is of one of the given types.
    /// </summary>
    public static bool IsLeftSideItemTypeAnyOf(this ArrangementState state, params ArrangementItemType[] types)
        => state.GetNeighbour(-1) is { } item && types.Contains(item.TypeInfo.MainType);

    /// <summary>
    /// True when the item right of the selection (same row) is of one of the given types.
    /// </summary>
    public static bool IsRightSideItemTypeAnyOf(this ArrangementState state, params ArrangementItemType[] types)
        => state.GetNeighbour(1) is { } item && types.Contains(item.TypeInfo.MainType);

    public static bool IsSelectionInFirstRow(this ArrangementState state)
        => state.Selection is not null && state.Selection.RowIndex == 0;

    public static bool IsSelectionInLastRow(this ArrangementState state)
        => state.Selection is not null && state.Selection.RowIndex == state.Items.Count - 1;

    /// <summary>
    /// A state is the default one while the user has stored no arrangement order.
    /// </summary>
    public static bool IsDefault(this ArrangementState state) => !state.HasOrderData;

    private static ArrangementItem? GetNeighbour(this ArrangementState state, int offset)
    {
        if (state.Selection is null || state.Selection.RowIndex < 0 || state.Selection.RowIndex >= state.Items.Count)
        {
            return null;
        }

        var row = state.Items[state.Selection.RowIndex];
        var index = state.Selection.ColumnIndex + offset;
        return index >= 0 && index < row.Count ? row[index] : null;
    }
}
