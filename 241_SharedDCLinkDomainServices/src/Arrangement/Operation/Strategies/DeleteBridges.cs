/*
 * Allows removing reinforced bridges only outside chassis and combi arrangements, and only when at
 * least one bridge pack is present. Execute returns a bare result of this operation type, so order
 * data is empty and the pack count and splitter modifier stay zero.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for DeleteBridges within a DCLink.
/// </summary>
public sealed class DeleteBridges : IOperation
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
            state.ReinforcedBridges.ActualPackCount < 1 ||
            state.HasCombiItem())
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        return new OperationResult(GetType());
    }
}
