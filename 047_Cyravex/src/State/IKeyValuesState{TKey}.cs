/*
 * Typed view exposing the key-value pairs as a dictionary keyed by TKey.
 */
using System.Collections.Generic;

namespace Cyravex.State
{
    public interface IKeyValuesState<TKey> : IKeyValuesState, IState
    {
        IDictionary<TKey, object> KeyValues { get; }
    }
}
