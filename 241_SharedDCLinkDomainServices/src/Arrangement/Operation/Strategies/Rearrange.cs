/*
 * Pulls items from the second row back into the first when the state is multi-line, non-chassis
 * and has no combi item. It then updates splitters and reports the change in splitter count.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

public sealed class Rearrange : IOperation
{
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    public bool CanExecute(ArrangementState state)
    {
        if (state == null || state.IsChassisArrangement() || state.HasCombiItem())
        {
            return false;
        }

        return state.IsMultiLine();
    }

    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        
        var items = RearrangeHelper.RearrangeRowsIfNeeded(input);
        items = items.UpdateSplitters();
        var modifier = items.GetSplitterCount() - input.State.Items.GetSplitterCount();
        
        // A selection is optional here because CanExecute does not require one, hence the
        // null-conditional item id.
        return new OperationResult(typeof(Rearrange))
        {
            OrderData = items.GetArrangementOrderData().ToArray(), 
            Selection = items.CreateSelectionInfo(input.State.Selection?.ItemId),
            SplitterProductCountModifier = modifier
        };
    }
}
