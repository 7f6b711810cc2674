/*
 * Stores an item's fields in an inherited container of string keys and object values, with Id,
 * Name and Type as typed views over three fixed keys. Equality compares every stored property, not
 * just those three.
 */
using System;
using System.Diagnostics;

namespace Cyravex.Structures
{
    [DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public class Element : KeyValueContainer<string, object>, IStructuredContextItem, IEquatable<Element>
    {
        /// <summary>
        /// Shared key strings, so each typed property reads and writes the same entry.
        /// </summary>
        public struct PropertyNames
        {
            public const string Id = "Id";
            public const string Name = "Name";
            public const string Type = "Type";
        }

        public string Id
        {
            get
            {
                // The as-cast gives null when the stored value is not a string.
                return this[PropertyNames.Id] as string;
            }
            set
            {
                this[PropertyNames.Id] = value;
            }
        }

        public bool IsValid
        {
            get
            {
                // True when any one of the three is non-empty, for example an element with only
                // Type set.
                return !string.IsNullOrEmpty(Id)
                    || !string.IsNullOrEmpty(Name)
                    || !string.IsNullOrEmpty(Type);
            }
        }

        public string Name
        {
            get
            {
                return this[PropertyNames.Name] as string;
            }
            set
            {
                this[PropertyNames.Name] = value;
            }
        }

        public string Type
        {
            get
            {
                return this[PropertyNames.Type] as string;
            }
            set
            {
                this[PropertyNames.Type] = value;
            }
        }

        #region IStructuredContextItem

        public bool Equals(Element other)
        {
            // With equal counts, finding every own key in other shows that both hold the same
            // keys.
            if (Properties.Count != other.Properties.Count)
            {
                return false;
            }

            foreach (var key in Properties.Keys)
            {
                if (!other.ContainsKey(key))
                {
                    return false;
                }

                var value = this[key];
                var otherValue = other[key];

                // object.Equals treats two nulls as equal and otherwise uses the value's own
                // Equals.
                if (!object.Equals(value, otherValue))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
