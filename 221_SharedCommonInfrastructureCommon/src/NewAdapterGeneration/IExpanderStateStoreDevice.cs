/*
 * Adds storing a boolean expander state under a key to the read-only store.
 */
using System.Text.Json;
using Cyravex.Plugin;

namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface IExpanderStateStoreDevice : IExpanderStateStoreReadOnlyDevice
{
    void StoreExpanderState(string key, bool state);
}
