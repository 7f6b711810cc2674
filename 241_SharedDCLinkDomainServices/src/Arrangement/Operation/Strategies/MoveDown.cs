/*
 * Moves the selected item from its row to the front of the next row. CanExecute needs a multi-line
 * arrangement that is neither chassis nor combi. The selected item must not be a splitter or basic
 * line filter or sit in the last row, and its row must keep enough relevant items. Execute moves
 * the item in a copy of the rows and lets UpdateSplitters recompute splitters. It returns order
 * data from the new rows, a selection rebuilt from the item id, and the splitter count difference.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for MoveDown within a DCLink.
/// </summary>
public sealed class MoveDown : IOperation
{
    private readonly ArrangementItemType[] _notSupportedTypesForSelection;

    /// <inheritdoc />
    public MoveDown()
    {
        _notSupportedTypesForSelection =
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
        // IsMovementPossible runs last, after the selection is known to be non-null and not in the
        // last row.
        if (state == null   ||
            state.IsChassisArrangement() ||
            state.HasCombiItem() ||
            !state.IsMultiLine()   ||
            state.Selection == null || 
            state.IsSelectedItemTypeAnyOf(_notSupportedTypesForSelection) ||
            state.IsSelectionInLastRow() || 
            !IsMovementPossible(state))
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
        var items = MoveDownSelectedItem(input);
        // Calculate additional splitters
        items = items.UpdateSplitters();
        // The count after recomputation minus the original one; for example, 1 before and 3 after
        // gives +2.
        var productCountModifier = items.GetSplitterCount() - input.State.Items.GetSplitterCount();

        // The moved item's row and column have changed, so the selection is rebuilt from its id
        // within the new rows.
        return new OperationResult(GetType())
        {
            OrderData = items.GetArrangementOrderData().ToArray(),
            Selection = items.CreateSelectionInfo(input.State.Selection!.ItemId),
            SplitterProductCountModifier = productCountModifier
        };
    }

    private static IReadOnlyList<IReadOnlyList<ArrangementItem>> MoveDownSelectedItem(OperationInput input)
    {
        // Copies every row into a list, so the insert and removal below leave the state's items
        // unchanged.
        var items = input.State.Items.Select(x => x.ToList()).ToList();
        var selectedRow = input.State.Selection!.RowIndex;
        var selectedColumn = input.State.Selection.ColumnIndex;
        var newRow = selectedRow + 1;
        var newColumn = 0;

        // Inserting before removing keeps the source indices valid, because the target is another
        // row. Column 0 makes the item the first of the next row.
        items[newRow].Insert(newColumn, items[selectedRow][selectedColumn]);
        items[selectedRow].RemoveAt(selectedColumn);

        return items;
    }

    private static bool IsMovementPossible(ArrangementState state)
    {
        var currentRow = state.Items[state.Selection!.RowIndex];
        var splitters = currentRow.Where(x => x.TypeInfo.MainType is ArrangementItemType.Splitter or ArrangementItemType.BasicLineFilter);
        if (splitters.Any())
        {
            // Counts the row's items that are not splitters, line filters, clearances or unknowns,
            // minus one for the moved item. For example, a splitter plus two motor modules gives 1
            // and allows the move. A splitter plus one module gives 0 and blocks it.
            var countOfRelevantElements = currentRow.Except(splitters).Count(x => x.TypeInfo.MainType != ArrangementItemType.Clearance && x.TypeInfo.MainType != ArrangementItemType.Unknown) - 1;
            return countOfRelevantElements > 0;
        }
        // Rows without a splitter or basic line filter never block the move here.
        return true;
    }
}
