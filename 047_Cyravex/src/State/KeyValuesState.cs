/*
 * A State holding values in a lazily created dictionary keyed by TKey, with object-typed entry
 * points that cast to TKey. Adding, lookup and Reset all work on that one dictionary.
 */
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyravex.State
{
    public class KeyValuesState<TKey> : State, IKeyValuesState<TKey>
    {
        private IDictionary<TKey, object> _keyValues;

        public KeyValuesState()
        {
            Type = "KeyValuesState";
        }

        /// <summary>
        /// Only generic pair objects are accepted, and anything else is ignored without error. The
        /// dictionary's Add throws on a key that is already present; this overload uses Add, and
        /// the two-argument overload does not.
        /// </summary>
        public void AddKeyValue(object keyValuePair)
        {
            if (false == keyValuePair.GetType().IsGenericType)
            {
                return;
            }

            var normalized = KeyValuePairHelper.Normalize(keyValuePair);
            KeyValues.Add((TKey)normalized.Key, normalized.Value);
        }

        public void AddKeyValue(object key, object value)
        {
            KeyValues.SetKeyValue((TKey)key, value);
        }

        public void ClearKeyValues()
        {
            KeyValues.Clear();
        }

        /// <summary>
        /// Returns null unless the key's runtime type is exactly TKey. For example, with TKey
        /// object a string key yields null. A null key throws at GetType.
        /// </summary>
        public virtual object GetValue(object key)
        {
            if (typeof(TKey) == key.GetType())
            {
                return KeyValues.GetKeyValue((TKey)key);
            }

            return null;
        }

        public bool HasKey(object key)
        {
            return KeyValues.ContainsKey((TKey)key);
        }

        public IEnumerator GetKeyValuesEnumerator()
        {
            return KeyValues.GetEnumerator();
        }

        public IDictionary<TKey, object> KeyValues
        {
            get
            {
                return _keyValues ?? (_keyValues = new Dictionary<TKey, object>());
            }
        }

        public virtual void Reset(object obj)
        {
            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }
        }

        public void Reset()
        {
            KeyValues.Clear();
        }
    }
}
