/*
 * Looks up a typed consequence value for a device by string key.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons;

public interface ISizerPlcConfiguration
{
    T GetConsequence<T>(IReadOnlyDevice device, string key);
}
