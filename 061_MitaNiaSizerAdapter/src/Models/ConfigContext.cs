/*
 * Wraps a string-keyed dictionary of context values so that contexts can be copied, compared and
 * hashed by content. The constructor copies its input and Clone copies again. Equality walks both
 * dictionaries pair by pair using a nested comparer. That comparer matches List<int> values
 * element by element and other values through default pair equality.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using System.Linq;

namespace MitaNia.SizerAdapter.Models
{
    public sealed class ConfigContext : IConfigContext
    {
        public Dictionary<string, object?> ContextDictionary { get; }

        public ConfigContext(Dictionary<string, object?> contextDictionary)
        {
            // Copying the caller's dictionary keeps later changes to it out of this context,
            // though the value objects themselves are shared.
            this.ContextDictionary = new Dictionary<string, object?>(contextDictionary);
        }

        public bool Equals(IConfigContext? other)
        {
            if (other is null)
            {
                return false;
            }

            // SequenceEqual compares pairs position by position, so both dictionaries need the
            // same count and must enumerate matching pairs in the same order.
            return ContextDictionary != null && ContextDictionary.SequenceEqual(other.ContextDictionary, new ConfigContextEqualityComparer());
        }

        public IConfigContext Clone()
        {
            return new ConfigContext(new Dictionary<string, object?>(ContextDictionary));
        }

        /// <summary>
        /// The default hash code generator is not working for collections. This is the special implementation for the
        /// ConfigContext class.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0;
            if (ContextDictionary != null && ContextDictionary.Any())
            {
                hashCode += ContextDictionary.Aggregate(0, (int i, KeyValuePair<string, object?> pair) => {
                    return pair.Key.GetHashCode() + GetHashCode(pair.Value);
                });
            }

            return hashCode;
        }

        /// <summary>
        /// Helper method to compute the hash code of a context value.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private int GetHashCode(object? obj)
        {
            int hashCode = 0;

            // A null value adds zero to the hash.
            if (obj == null)
            {
                return hashCode;
            }

            // List<int> values are hashed from their elements rather than the list reference, in
            // line with the element-wise comparison in the comparer.
            if (obj is List<int> list)
            {
                hashCode += list.Aggregate(0, (int seed, int value) => GetHashCode(value));
            }
            else
            {
                hashCode += obj.GetHashCode();
            }

            return hashCode;
        }

        private class ConfigContextEqualityComparer : IEqualityComparer<KeyValuePair<string, object?>>
        {
            public bool Equals(KeyValuePair<string, object?> x, KeyValuePair<string, object?> y)
            {
                if ((x.Key == null && y.Key != null) || (x.Key != null && y.Key == null))
                {
                    return false;
                }

                if ((x.Value is null && y.Value != null) || (x.Value != null && y.Value == null))
                {
                    return false;
                }

                // Lists match when they hold the same integers in the same order, so [1,2] equals
                // a separate [1,2] but not [2,1].
                if (x.Value is List<int> xList && y.Value is List<int> yList)
                {
                    return xList.SequenceEqual(yList);
                }

                // Any other value falls back to KeyValuePair equality, which compares key and
                // value through their own Equals.
                return x.Equals(y);
            }

            public int GetHashCode(KeyValuePair<string, object?> obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
