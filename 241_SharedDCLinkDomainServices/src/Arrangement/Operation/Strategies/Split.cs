/*
 * Splits a single-row arrangement into two rows at the selected item. CanExecute refuses null,
 * chassis, combi or multi-line states, a missing selection, excluded selected types and the last
 * item of the row, so at least one item follows the selection. Execute splits the row, updates
 * splitters and reports the change in splitter count.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

public sealed class Split : IOperation
{
    private readonly ArrangementItemType[] _notSupportedTypesForSelection;
    
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    public bool CanExecute(ArrangementState state)
    {
        if (state == null || state.IsChassisArrangement() || state.HasCombiItem() ||
            state.Selection == null || state.IsSelectedItemTypeAnyOf(_notSupportedTypesForSelection) ||
            state.IsLastItemOfRowSelected() || state.IsMultiLine())
        {
            return false;
        }
        
        return true;
    }

    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        var items = SplitRows(input);
        items = items.UpdateSplitters();
        var modifier = items.GetSplitterCount() - input.State.Items.GetSplitterCount();
        
        return new OperationResult(typeof(Split))
        {
            OrderData = items.GetArrangementOrderData().ToArray(), 
            Selection = items.CreateSelectionInfo(input.State.Selection.ItemId),
            SplitterProductCountModifier = modifier
        };
    }
    
    private static IReadOnlyList<IReadOnlyList<ArrangementItem>> SplitRows(OperationInput input)
    {
        var items = input.State.Items.Select(x => x.ToList()).ToList();
        var columnIndexToSplitAt = input.State.Selection.RowIndex;
        var columnIndexToSplit = input.State.Selection.ColumnIndex;
        // Items after the selected column are reversed, appended as a new last row, then removed
        // from the original row: [A,B,C,D] with column 1 selected gives [A,B] and [D,C].
        var toBeMovedItems = items[columnIndexToSplitAt]
            .Skip(columnIndexToSplit + 1)
            .Reverse()
            .ToList();
        items.Add(toBeMovedItems);

        items[columnIndexToSplitAt].RemoveRange(columnIndexToSplit + 1, toBeMovedItems.Count);
        
        return items;
    }
}
