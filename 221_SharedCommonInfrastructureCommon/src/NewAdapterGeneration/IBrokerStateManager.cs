/*
 * Writable broker state manager that sets or deletes the result and validation state it also
 * reads.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface IBrokerStateManager<TResult> : IReadOnlyBrokerStateManager<TResult>
{
    void SetResult(TResult result);
    void SetState(ValidationState validationState);
    void DeleteState();
    void DeleteResult();
}
