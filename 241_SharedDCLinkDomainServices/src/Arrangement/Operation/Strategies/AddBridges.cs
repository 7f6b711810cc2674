/*
 * Offers adding reinforced bridges only outside chassis and combi arrangements, and only when at
 * least one relevant motor module exists. Execute returns a result carrying just the pack count
 * that the state's bridge data reports as needed, with empty order data and no selection.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for AddBridges within a DCLink.
/// </summary>
public sealed class AddBridges : IOperation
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
            GetRelevantMomoCount(state) < 1)
        {
            return false;
        }
        return true;
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        return new OperationResult(GetType())
        {
            BridgesPackCount = input.State.ReinforcedBridges.NeededPackCount
        };
    }

    private static int GetRelevantMomoCount(ArrangementState state)
    {
        // Flattens all rows and counts the items the bridges helper treats as relevant motor
        // modules; CanExecute requires a count of at least one.
        var motormodules = state.Items.SelectMany(x => x).Where(ArrangementBridgesCountHelper.IsRelevantMotormodule);
        return motormodules.Count();
    }
}
