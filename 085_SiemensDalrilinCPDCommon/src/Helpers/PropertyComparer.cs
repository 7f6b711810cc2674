using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    /// <summary>
    /// The property comparer can be used whenever a <see cref="IEqualityComparer{T}"/>
    /// is required. It compares two object instances based on a specified property.
    /// </summary>
    /// <typeparam name="TItem">The type that defines the property.</typeparam>
    /// <typeparam name="TProperty">The type of the property to compare.</typeparam>
    public class PropertyComparer<TItem, TProperty> : IEqualityComparer<TItem>
    {
        private readonly Func<TItem, TProperty> _selector;

        /// <summary>
        /// Constructs a <see cref="PropertyComparer{TItem,TProperty}"/>.
        /// </summary>
        /// <param name="selector">A selector function to select the value of the specified property.</param>
        public PropertyComparer(Func<TItem, TProperty> selector)
        {
            this._selector = selector;
        }

        public bool Equals(TItem? x, TItem? y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // If exactly one side is null, the items are unequal. Two nulls were already caught by
            // ReferenceEquals, so the selector only ever sees non-null items.
            if (x == null ^ y == null)
            {
                return false;
            }

            // The default equality comparer of TProperty decides whether the two selected values
            // match.
            return EqualityComparer<TProperty>.Default.Equals(this._selector(x), this._selector(y));
        }

        public int GetHashCode(TItem? obj)
        {
            // Null items and null property values both hash to 0. Equal selector results always
            // give equal hashes, as Equals requires.
            return obj == null ? 0 : this._selector(obj)?.GetHashCode() ?? 0;
        }
    }

    /// <summary>
    /// This class provider a static factory method to create a <see cref="PropertyComparer{TItem,TProperty}"/> instances
    /// with the correct type parameters.
    /// </summary>
    public static class PropertyComparer
    {
        /// <summary>
        /// A factory method to create a new <see cref="PropertyComparer{TItem,TProperty}"/> instance.
        /// </summary>
        /// <param name="selector">A selector function to select the value of the property that should be compared.</param>
        /// <returns>A new instance of <see cref="PropertyComparer{TItem, TProperty}"/></returns>
        public static PropertyComparer<TItem, TProperty> Create<TItem, TProperty>(Func<TItem, TProperty> selector)
        {
            return new PropertyComparer<TItem, TProperty>(selector);
        }
    }
}
