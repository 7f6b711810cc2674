/*
 * Inserts a clearance supplied in the input just right of the selected item. CanExecute refuses
 * chassis and combi arrangements, a missing selection, the listed selection types, the last item
 * of a row, and a right neighbour that is a control supply module or clearance. Execute rebuilds
 * order data from the items and inserts the clearance's entry with its id as text. It returns that
 * list, the unchanged selection and the clearance.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for InsertClearance within a DCLink.
/// </summary>
public sealed class InsertClearance : IOperation
{
    /// <summary>
    /// A selection of any of these types blocks insertion.
    /// </summary>
    private readonly ArrangementItemType[] _notSupportedTypesForSelection =
    {
        ArrangementItemType.ControlSupplyModule,
        ArrangementItemType.Clearance,
        ArrangementItemType.Unknown,
        ArrangementItemType.BasicLineFilter,
        ArrangementItemType.BasicLineFilter,
        ArrangementItemType.Unknown,
        ArrangementItemType.BasicLineFilter,
        ArrangementItemType.BasicLineFilter
    };

    /// <summary>
    /// Checked against the item right of the selection, which would end up directly right of the
    /// new clearance.
    /// </summary>
    private readonly ArrangementItemType[] _notSupportedTypesOnRightSide =
    {
        ArrangementItemType.ControlSupplyModule,
        ArrangementItemType.Clearance
    };

    /// <inheritdoc />
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    /// <inheritdoc />
    public bool CanExecute(ArrangementState state)
    {
        // Excluding the last item of a row guarantees a right neighbour exists for the right-side
        // check.
        if (state == null ||
            state.IsChassisArrangement() ||
            state.HasCombiItem() ||
            state.Selection == null ||
            state.IsSelectedItemTypeAnyOf(_notSupportedTypesForSelection) ||
            state.IsLastItemOfRowSelected() ||
            state.IsRightSideItemTypeAnyOf(_notSupportedTypesOnRightSide))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        // CanExecute does not look at the input, so a missing clearance only surfaces here as an
        // InvalidOperationException.
        var clearance = input.Clearance ?? throw new InvalidOperationException("There is no clearance");

        var orderData = input.State.Items.GetArrangementOrderData().ToList();
        InsertIntoOrderData(orderData, clearance, input.State.Selection!);

        return new OperationResult(GetType())
        {
            OrderData = orderData,
            Selection = input.State.Selection,
            Clearance = clearance
        };
    }

    private static void InsertIntoOrderData(List<ArrangementOrderData> orderData, Clearance clearance, SelectionInfo selection)
    {
        // Same placement as in AddCsm. The loop below also increments the inserted entry, so it
        // lands at selected column + 1 and later entries of that row shift right. For example,
        // selecting column 1 gives the clearance column 2.
        var lastUsedCsmIndex = orderData.FindIndex(aod => aod.Column == selection.ColumnIndex && aod.Row == selection.RowIndex);
        var itemToAdd = new ArrangementOrderData(selection.ColumnIndex, selection.RowIndex, clearance.Id.ToString());
        orderData.Insert(lastUsedCsmIndex + 1, itemToAdd);
        for (var i = lastUsedCsmIndex + 1; i < orderData.Count; i++)
        {
            if (itemToAdd.Row == orderData[i].Row)
            {
                ++orderData[i].Column;
            }
        }
    }
}
