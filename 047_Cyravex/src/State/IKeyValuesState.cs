/*
 * State holding untyped key-value pairs: add by pair or by key and value, clear, enumerate, look
 * up, test for keys, and reset.
 */
using System.Collections;

namespace Cyravex.State
{
    public interface IKeyValuesState : IState, IResetable<object>
    {
        void AddKeyValue(object keyValuePair);

        void AddKeyValue(object key, object value);

        void ClearKeyValues();

        IEnumerator GetKeyValuesEnumerator();

        object GetValue(object key);

        bool HasKey(object key);
    }
}
