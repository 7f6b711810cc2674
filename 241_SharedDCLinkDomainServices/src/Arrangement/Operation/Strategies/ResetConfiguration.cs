/*
 * Offers a reset whenever the state exists and is not already the default.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

public sealed class ResetConfiguration : IOperation
{
    public bool CanExecute(ArrangementState state)
    {
        if (state is null)
        {
            return false;
        }
        
        return !state.IsDefault();
    }

    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    public OperationResult Execute(OperationInput input)
    {
        // The result carries only the operation type; the input is not read.
        return new OperationResult(typeof(ResetConfiguration));
    }
}
