/*
 * Contract for an arrangement operation: support and executability checks against a state, then
 * execution.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation;

public interface IOperation
{
    bool IsSupported(ArrangementState state);
    bool CanExecute(ArrangementState state);
    OperationResult Execute(OperationInput input);
}
