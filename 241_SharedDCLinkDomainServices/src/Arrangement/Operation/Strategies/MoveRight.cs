/*
 * Swaps the selected arrangement item with its right-hand neighbour in the same row. CanExecute
 * rejects null, chassis or combi states, a missing selection, excluded selected types, the last
 * item of a row and an excluded neighbour type. Execute then copies the rows, swaps the two cells
 * and rebuilds order data and selection from the result.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

public sealed class MoveRight : IOperation
{
    private readonly ArrangementItemType[] _notSupportedTypesForSelection;
    private readonly ArrangementItemType[] _notSupportedTypesOnRightSide;

    public MoveRight()
    {
        _notSupportedTypesForSelection = [ArrangementItemType.Clearance, ArrangementItemType.Clearance];
        _notSupportedTypesOnRightSide = [ArrangementItemType.CapacitorModule];
    }
    
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    public bool CanExecute(ArrangementState state)
    {
        if (state == null || state.IsChassisArrangement() || state.HasCombiItem() ||
            state.Selection == null || state.IsSelectedItemTypeAnyOf(_notSupportedTypesForSelection) ||
            state.IsLastItemOfRowSelected() || state.IsRightSideItemTypeAnyOf(_notSupportedTypesOnRightSide))
        {
            return false;
        }

        return true;
    }

    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        
        var items = MoveSelectedItem(input);

        // Selection is looked up by item id, so it follows the moved item into its new column.
        return new OperationResult(typeof(MoveRight))
        {
            OrderData = items.GetArrangementOrderData().ToArray(),
            Selection = items.CreateSelectionInfo(input.State.Selection.ItemId)
        };
    }

    private static IReadOnlyList<IReadOnlyList<ArrangementItem>> MoveSelectedItem(OperationInput input)
    {
        // Rows are copied into new arrays, so the input state's rows are not modified. The swap
        // stays in range because CanExecute ruled out the last item of a row. Example: row [A,B,C]
        // with column 0 selected becomes [B,A,C].
        var swappedItems = input.State.Items.Select(x => x.ToArray()).ToArray();
        
        var rowIndex = input.State.Selection.RowIndex;
        var columnIndex = input.State.Selection.ColumnIndex;
        var columnIndexNext = columnIndex + 1;

        ref var item = ref swappedItems[rowIndex][columnIndex];
        ref var itemNext = ref swappedItems[rowIndex][columnIndexNext];

        var temp = swappedItems[rowIndex][columnIndexNext];
        var newItem = swappedItems[rowIndex][columnIndex];

        item = temp;
        itemNext = newItem;

        return swappedItems;
    }
}
