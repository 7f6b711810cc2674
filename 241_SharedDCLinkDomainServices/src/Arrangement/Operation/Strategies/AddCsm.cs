/*
 * Inserts a new control supply module just right of the selected item in the same row. CanExecute
 * allows it only outside chassis and combi arrangements when one of the listed module types is
 * selected. Execute rebuilds order data from the current items, inserts an entry with a
 * provider-generated temporary id, and returns that list with the unchanged selection.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Helpers;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for AddCsm within a DCLink.
/// </summary>
public sealed class AddCsm : IOperation
{
    /// <summary>
    /// Only a selection of one of these types enables the operation; clearances, splitters and
    /// other types are refused.
    /// </summary>
    private readonly ArrangementItemType[] _allowedItemsForSelection =
    [
        ArrangementItemType.LineModule,
        ArrangementItemType.BrakingModule,
        ArrangementItemType.MotorModule,
        ArrangementItemType.ControlSupplyModule,
        ArrangementItemType.ActiveInterfaceModule
    ];

    private readonly ICsmTemporaryIdProvider _csmTemporaryIdProvider;

    public AddCsm(ICsmTemporaryIdProvider csmTemporaryIdProvider)
    {
        _csmTemporaryIdProvider = csmTemporaryIdProvider;
    }

    /// <inheritdoc />
    public bool CanExecute(ArrangementState state)
    {
        if (state.IsChassisArrangement() || state.HasCombiItem())
        {
            return false;
        }

        return state.IsSelectedItemTypeAnyOf(_allowedItemsForSelection);
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        var orderData = input.State.Items.GetArrangementOrderData().ToList();
        // The null-forgiving selection relies on CanExecute having passed, since the type check
        // there needs a selected item.
        InsertIntoOrderData(orderData, input.State.Selection!);

        return new OperationResult(GetType())
        {
            OrderData = orderData,
            Selection = input.State.Selection
        };
    }

    /// <inheritdoc />
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    private void InsertIntoOrderData(List<ArrangementOrderData> orderData, SelectionInfo selection)
    {
        // Finds the entry at the selected cell; if none matches, FindIndex gives -1 and the new
        // entry goes to the front of the list.
        var lastUsedCsmIndex = orderData.FindIndex(aod => aod.Column == selection.ColumnIndex && aod.Row == selection.RowIndex);
        var itemToAdd = new ArrangementOrderData(selection.ColumnIndex, selection.RowIndex,
            _csmTemporaryIdProvider.GenerateTemporaryId());
        orderData.Insert(lastUsedCsmIndex + 1, itemToAdd);
        // The loop starts at the inserted entry itself, so it is shifted too and ends at selected
        // column + 1. Later entries of the same row move one column right. Example: selection at
        // row 0, column 2 gives the new entry column 3, and the old column 3 becomes 4.
        for (var i = lastUsedCsmIndex + 1; i < orderData.Count; i++)
        {
            if (itemToAdd.Row == orderData[i].Row)
            {
                ++orderData[i].Column;
            }
        }
    }
}
