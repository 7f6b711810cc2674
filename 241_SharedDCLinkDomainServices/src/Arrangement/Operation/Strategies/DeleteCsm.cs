/*
 * Deletes the selected control supply module and reports the resulting change in splitter count.
 * CanExecute checks only the selected item's type. Execute updates order data the same way as
 * clearance deletion and removes the module from a copy of the item rows. It then lets
 * UpdateSplitters recompute splitters on that copy and returns the difference together with the
 * deleted id and a cleared selection.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for DeleteCsm within a DCLink.
/// </summary>
public class DeleteCsm : IOperation
{
    /// <inheritdoc />
    public bool CanExecute(ArrangementState state)
    {
        return state.IsSelectedItemTypeAnyOf(ArrangementItemType.ControlSupplyModule);
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        var csm = input.State.GetSelectedItem();
        // Copies every row into a new list, so removing the module leaves the state's items
        // unchanged for the before count used below.
        var items = input.State.Items.Select(x => x.ToList()).ToList();
        var orderData = input.State.Items.GetArrangementOrderData().ToList();

        RemoveFromOrderData(orderData, csm.Id);

        items.ForEach(row => row.RemoveAll(elem => elem.Id == csm.Id));
        var newItemList = items.UpdateSplitters();
        // The new count minus the original one; negative when splitters disappear. For example, 3
        // before and 2 after gives -1.
        var productCountModifier = newItemList.GetSplitterCount() - input.State.Items.GetSplitterCount();

        return new OperationResult(GetType())
        {
            OrderData = orderData,
            Selection = null,
            DeletedCsmId = csm.Id,
            SplitterProductCountModifier = productCountModifier
        };
    }

    private static void RemoveFromOrderData(List<ArrangementOrderData> orderData, string csmId)
    {
        var csmOrderData = orderData.First(aod => aod.Id == csmId);
        // Shifts the module and every following entry of its row one column left, then removes the
        // module's entry. First throws if the id is absent.
        for (var i = orderData.IndexOf(csmOrderData); (i < orderData.Count) && (orderData[i].Row == csmOrderData.Row); i++)
        {
            --orderData[i].Column;
        }

        orderData.Remove(csmOrderData);
    }

    /// <inheritdoc />
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }
}
