/*
 * Generic variant adding a typed, modifiable list of input keys; also resettable through
 * IResetable<object>.
 */
using Cyravex.Collections.Generic;
using System.Collections.Generic;

namespace Cyravex.State
{
    public interface IInputKeyValuesState<TKey> : IInputKeyValuesState, IResetable<object>
    {
        IList<TKey> InputKeys { get; }
    }
}
