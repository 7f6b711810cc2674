/*
 * Reads the boolean expander state stored under a string key.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface IExpanderStateStoreReadOnlyDevice
{
    bool GetExpanderState(string key);
}
