using System;
using System.ComponentModel;
using Cyravex.Reflection;

namespace Cyravex
{
    /// <summary>
    /// Represents a converter allows the conversion between <see cref="String"/> and <typeparamref name="TTo">target type</typeparamref>.
    /// </summary>
    /// <typeparam name="TTo">The targeting type to convert into.</typeparam>
    public class StringToObjectConverter<TTo> : IValueConverter<String, TTo>
    {
        /// <summary>
        /// Converts an instance of <see cref="String" /> to <typeparamref name="TTo" />.
        /// </summary>
        /// <param name="from">The <see cref="String" /> value to convert from.</param>
        /// <returns>The converted <typeparamref name="TTo" /> value.</returns>
        public TTo ConvertFrom(String from)
        {
            // Throws NotSupportedException if TTo's converter cannot read strings; a null from may
            // return null, and the cast fails for a non-nullable TTo.
            return (TTo)(TypeDescriptor.GetConverter(typeof(TTo)).ConvertFromString(from));
        }

        /// <summary>
        /// Converts an instance of <typeparamref name="TTo" /> to <see cref="String" />.
        /// </summary>
        /// <param name="to">The <typeparamref name="TTo" /> value to convert to.</param>
        /// <returns>The converted <see cref="String" /> value.</returns>
        public String ConvertTo(TTo to)
        {
            // Uses the converter of the instance's runtime type, so a null to makes GetConverter
            // throw ArgumentNullException.
            return TypeDescriptor.GetConverter(to).ConvertToString(to);
        }
    }
}
