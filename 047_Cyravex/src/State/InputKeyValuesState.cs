/*
 * Key-values states that also keep a list of input keys. The string-keyed variant can drop entries
 * named after an object's public properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Cyravex.State
{
    public class InputKeyValuesState : InputKeyValuesState<string>
    {
        /// <summary>
        /// Removes each entry whose key equals a public instance property name of obj's runtime
        /// type. For example, with properties Id and Name and entries Name and Color, only Color
        /// remains. An empty store returns before any reflection, and a null obj throws.
        /// </summary>
        public override void Reset(object obj)
        {
            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }

            if (0 == KeyValues.Count)
            {
                return;
            }

            PropertyInfo[] properties = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo property = properties[i];

                KeyValuePair<string, object> value = KeyValues.FirstOrDefault(kvp => kvp.Key == property.Name);
                if (false == value.Equals(default(KeyValuePair<string, object>)))
                {
                    KeyValues.Remove(value.Key);
                }
            }
        }
    }

    public class InputKeyValuesState<TKey> : KeyValuesState<TKey>, IInputKeyValuesState<TKey>
    {
        private IList<TKey> _inputKeys;

        public InputKeyValuesState()
        {
            Type = "InputKeyValuesState";
        }

        public IList<TKey> InputKeys
        {
            get
            {
                // Created on first access, so InputKeys never returns null.
                return _inputKeys ?? (_inputKeys = new List<TKey>());
            }
        }

        public IEnumerator GetInputKeysEnumerator()
        {
            return InputKeys.GetEnumerator();
        }
    }
}
