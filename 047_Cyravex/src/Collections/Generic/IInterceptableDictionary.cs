using System;
using System.Collections.Generic;

namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Adds a veto for indexer writes, receiving the key, the old and the new value, on top of the
    /// collection previews.
    /// </summary>
    public interface IInterceptableDictionary<TKey, TValue> : IInterceptableCollection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>
    {
        /// <summary> 
        /// Gets or sets the Predicate-Method to preview the indexer set operation.
        /// </summary> 
        event Func<TKey, TValue, TValue, bool> PreviewIndexerSetter;
    }
}
