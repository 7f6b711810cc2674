/*
 * Reads a broker's result and validation state; TResult is covariant.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface IReadOnlyBrokerStateManager<out TResult>
{
    TResult GetResult();
    ValidationState GetState();
}
