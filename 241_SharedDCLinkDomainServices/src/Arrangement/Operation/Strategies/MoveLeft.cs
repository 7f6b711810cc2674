/*
 * Swaps the selected item with its left neighbour in the same row. CanExecute rejects chassis and
 * combi arrangements, a missing selection and a selected splitter or basic line filter. It also
 * rejects the first item of a row and a left neighbour of either of those two types. Execute swaps
 * the pair in array copies of the rows and returns order data from the result and a selection
 * rebuilt from the item id, with no splitter modifier.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for MoveLeft within a DCLink.
/// </summary>
public sealed class MoveLeft : IOperation
{
    private readonly ArrangementItemType[] _notSupportedTypesForSelection;
    private readonly ArrangementItemType[] _notSupportedTypesOnLeftSide;

    /// <inheritdoc />
    public MoveLeft()
    {
        _notSupportedTypesForSelection =
        [
            ArrangementItemType.Splitter,
            ArrangementItemType.BasicLineFilter
        ];

        // Together with the first-item check, this stops an item from passing a splitter or line
        // filter on its left.
        _notSupportedTypesOnLeftSide =
        [
            ArrangementItemType.Splitter,
            ArrangementItemType.BasicLineFilter
        ];
    }

    /// <inheritdoc />
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    /// <inheritdoc />
    public bool CanExecute(ArrangementState state)
    {
        if (     state == null
                || state.IsChassisArrangement()
                || state.HasCombiItem() 
                || state.Selection == null
                || state.IsSelectedItemTypeAnyOf(_notSupportedTypesForSelection)
                || state.IsFirstItemOfRowSelected()
                || state.IsLeftSideItemTypeAnyOf(_notSupportedTypesOnLeftSide))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        // Move item
        var newItemList = MoveSelectedItem(input);

        return new OperationResult(GetType())
        {
            OrderData = newItemList.GetArrangementOrderData().ToArray(),
            Selection = newItemList.CreateSelectionInfo(input.State.Selection!.ItemId)
        };
    }

    private static IReadOnlyList<IReadOnlyList<ArrangementItem>> MoveSelectedItem(OperationInput input)
    {
        // ToArray copies every row, so the swap leaves the state's items unchanged; the jagged
        // array is returned as read-only lists.
        var items = input.State.Items.Select(x => x.ToArray()).ToArray();
        var selectedRow = input.State.Selection!.RowIndex;
        var selectedColumn = input.State.Selection.ColumnIndex;

        // CanExecute excludes the first item, so this index is at least 0. For example, column 3
        // swaps with column 2 through tuple assignment.
        var newColumn = selectedColumn - 1;

        (items[selectedRow][selectedColumn], items[selectedRow][newColumn]) = (items[selectedRow][newColumn], items[selectedRow][selectedColumn]);

        return items;
    }
}
