/*
 * Removes the selected clearance from the arrangement's order data. CanExecute requires a selected
 * clearance outside chassis and combi arrangements. Execute rebuilds order data from the items,
 * drops the clearance's entry after shifting its row-mates left, and returns the list with a
 * cleared selection and the deleted id.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for DeleteClearance within a DCLink.
/// </summary>
public sealed class DeleteClearance : IOperation
{
    /// <inheritdoc />
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    /// <inheritdoc />
    public bool CanExecute(ArrangementState state)
    {
        if (state == null ||
            state.IsChassisArrangement() ||
            state.HasCombiItem() ||
            state.Selection == null)
        {
            return false;
        }

        return state.IsSelectedItemTypeAnyOf(ArrangementItemType.Clearance);
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        var clearanceToRemove = input.State.GetSelectedItem();
        var orderData = input.State.Items.GetArrangementOrderData().ToList();

        RemoveFromOrderData(orderData, clearanceToRemove.Id);

        return new OperationResult(GetType())
        {
            OrderData = orderData,
            Selection = null,
            DeletedClearanceId = clearanceToRemove.Id
        };
    }

    private static void RemoveFromOrderData(List<ArrangementOrderData> orderData, string clearanceId)
    {
        // First throws InvalidOperationException if no entry carries the clearance id.
        var clearanceOrderData = orderData.First(aod => aod.Id == clearanceId);

        // Starting at the clearance's own entry, the loop decrements each column while the row
        // stays the same. It relies on one row's entries being contiguous in the list. Example: a
        // row with columns 0 to 4, with the clearance at 2, keeps columns 0, 1, 2, 3 once the
        // entry is removed.
        for (var i = orderData.IndexOf(clearanceOrderData); (i < orderData.Count) && (orderData[i].Row == clearanceOrderData.Row); i++)
        {
            --orderData[i].Column;
        }

        orderData.Remove(clearanceOrderData);
    }
}
