/*
 * Transition exposing its key mappings as pairs from one TKey to another.
 */
using System.Collections.Generic;

namespace Cyravex.State
{
    public interface IKeyValuesTransition<TKey> : ITransitionBase
    {
        IEnumerable<KeyValuePair<TKey, TKey>> Mappings { get; }
    }
}
