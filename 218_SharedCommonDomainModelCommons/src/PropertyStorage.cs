/*
 * Keeps typed property values keyed by descriptor in one private dictionary, which every member
 * reads or writes. Writers first drop null or empty-key descriptors without error, then ask the
 * descriptor whether the value's runtime type is allowed before storing it. Readers return a value
 * only when the stored object is an instance of the descriptor's type argument. The GetOrDefault
 * overloads are built on TryGet, and Clone is built on the copy constructor.
 */
using System.Collections;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Property storage to store key/value pairs.
    /// </summary>
    public sealed class PropertyStorage : IReadOnlyPropertyStorage, IEquatable<PropertyStorage>
    {
        /// <summary>
        /// Keys are matched by the descriptor's own equality and hash code, so two separately
        /// created descriptors can address the same entry if they compare equal.
        /// </summary>
        private readonly Dictionary<PropertyDescriptor, object> _dict;

        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyStorage"/> class.
        /// </summary>
        public PropertyStorage()
        {
            this._dict = new Dictionary<PropertyDescriptor, object>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyStorage"/> class.
        /// Copy ctor.
        /// </summary>
        /// <param name="other"></param>
        public PropertyStorage(IReadOnlyPropertyStorage other)
        {
            // Copies the entries into a new dictionary, so adding to either storage afterwards
            // does not affect the other; the value objects themselves are shared between them.
            this._dict = new Dictionary<PropertyDescriptor, object>(other);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyStorage"/> class.
        /// </summary>
        /// <param name="props">the initial values of properties to be stored.</param>
        public PropertyStorage(IEnumerable<KeyValuePair<PropertyDescriptor, object>> props)
        {
            // A sequence that repeats an equal descriptor makes the dictionary constructor throw
            // an ArgumentException.
            this._dict = new Dictionary<PropertyDescriptor, object>(props);
        }
        #endregion

        #region IEnumerable
        /// <inheritdoc/>
        public IEnumerator<KeyValuePair<PropertyDescriptor, object>> GetEnumerator()
        {
            return this._dict.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._dict.GetEnumerator();
        }

        #endregion

        #region IPropertyContainer
        /// <inheritdoc/>
        public void Add<T>(PropertyDescriptor<T> descriptor, T value)
        {
            // A null descriptor or one with an empty key is ignored silently instead of throwing,
            // and Contains and TryGet apply the same rule.
            if (descriptor == null || string.IsNullOrEmpty(descriptor.Key))
            {
                return;
            }

            // A null value passes a null type to SupportsType, so whether null is stored depends
            // on the descriptor.
            if (!descriptor.SupportsType(value?.GetType()))
            {
                throw new ArgumentException("The type of the given value is not supported");
            }

            // Dictionary.Add throws if an equal descriptor is already stored; AddOrSet is the
            // variant that overwrites.
            this._dict.Add(descriptor, value);
        }

        /// <inheritdoc/>
        public void AddOrSet<T>(PropertyDescriptor<T> descriptor, T value)
        {
            if (descriptor == null || string.IsNullOrEmpty(descriptor.Key))
            {
                return;
            }

            if (!descriptor.SupportsType(value?.GetType()))
            {
                throw new ArgumentException("The type of the given value is not supported");
            }

            if (this._dict.ContainsKey(descriptor))
            {
                this._dict[descriptor] = value;
            }
            else
            {
                this._dict.Add(descriptor, value);
            }
        }

        /// <inheritdoc/>
        public bool Contains(PropertyDescriptor descriptor)
        {
            if (descriptor == null || string.IsNullOrEmpty(descriptor.Key))
            {
                return false;
            }

            return this._dict.ContainsKey(descriptor);
        }
        #endregion

        #region IPropertyReader

        /// <inheritdoc/>
        public bool TryGet<T>(PropertyDescriptor<T> descriptor, out T value)
        {
            value = default;
            if (descriptor == null || string.IsNullOrEmpty(descriptor.Key))
            {
                return false;
            }

            // A stored null fails the pattern match, so TryGet returns false even though Contains
            // returns true for that descriptor.
            if (this._dict.TryGetValue(descriptor, out var val) && val is T converted)
            {
                value = converted;
                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public T? GetOrDefault<T>(PropertyDescriptor<T> descriptor)
        {
            // Passes default(T) as the fallback, so a missing entry gives null for reference types
            // and zero or false for value types.
            return this.GetOrDefault(descriptor, default);
        }

        /// <inheritdoc/>
        public T? GetOrDefault<T>(PropertyDescriptor<T> descriptor, T? defaultValue)
        {
            if (this.TryGet(descriptor, out var val))
            {
                return val;
            }

            return defaultValue;
        }

        #endregion

        #region ICloneable And Equatable

        /// <inheritdoc/>
        public IReadOnlyPropertyStorage Clone()
        {
            return new PropertyStorage(this);
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            return this.Equals(obj as PropertyStorage);
        }

        /// <inheritdoc/>
        public bool Equals(PropertyStorage? other)
        {
            // PropertyStorage does not overload ==, so this is a reference check that
            // short-circuits comparing an instance with itself.
            if (this == other)
            {
                return true;
            }

            return other != null && this._dict.DictionariesEqual(other._dict);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return HashCode.Combine(this._dict.GetEnumerableHashCode());
        }
        #endregion
    }
}
