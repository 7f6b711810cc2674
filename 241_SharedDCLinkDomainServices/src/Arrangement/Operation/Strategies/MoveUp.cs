/*
 * Moves the selected item from its row into the row above. CanExecute requires a multi-line,
 * non-chassis state without combi items, and a selection of an allowed type outside the first row.
 * Execute moves the item, updates splitters and reports how the splitter count changed.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

public sealed class MoveUp : IOperation
{
    private readonly ArrangementItemType[] _notSupportedTypesForSelection;

    public MoveUp()
    {
        _notSupportedTypesForSelection = [ArrangementItemType.Clearance, ArrangementItemType.Clearance];
    }

    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    public bool CanExecute(ArrangementState state)
    {
        if (state == null || state.IsChassisArrangement() || state.HasCombiItem() ||
            !state.IsMultiLine() || state.Selection == null || state.IsSelectedItemTypeAnyOf(_notSupportedTypesForSelection) ||
            state.IsSelectionInFirstRow())
        {
            return false;
        }

        return true;
    }

    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        var items = MoveSelectedItem(input);
        items = items.UpdateSplitters();
        // Positive when the move adds splitters and negative when it removes them: 2 afterwards
        // against 1 before gives +1.
        var modifier = items.GetSplitterCount() - input.State.Items.GetSplitterCount();
        
        return new OperationResult(typeof(MoveUp))
        {
            OrderData = items.GetArrangementOrderData().ToArray(), 
            Selection = items.CreateSelectionInfo(input.State.Selection.ItemId),
            SplitterProductCountModifier = modifier
        };
    }

    private static IReadOnlyList<IReadOnlyList<ArrangementItem>> MoveSelectedItem(OperationInput input)
    {
        var swappedItems = input.State.Items.Select(x => x.ToList()).ToList();
        
        var rowIndex = input.State.Selection.RowIndex;
        var columnIndex = input.State.Selection.ColumnIndex;
        var rowIndexUp = rowIndex - 1;

        // Inserting at Count - 1 puts the item just before the last item of the row above, so that
        // item stays at the end: [A,B,C] receiving X gives [A,B,X,C].
        var lastIndex = swappedItems[rowIndexUp].Count - 1;
        swappedItems[rowIndexUp].Insert(lastIndex, swappedItems[rowIndex][columnIndex]);
        swappedItems[rowIndex].RemoveAt(columnIndex);
        
        return swappedItems;
    }
}
