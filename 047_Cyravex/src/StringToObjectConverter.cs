using Cyravex.Reflection;
using System;

namespace Cyravex
{
    /// <summary>
    /// A convenient converter offering a <see cref="String" /> conversion.
    /// </summary>
    public class StringToObjectConverter : IValueConverter<String, Object>
    {
        /// <summary>
        /// Converts an instance of <see cref="String" /> to <see cref="Object" />.
        /// </summary>
        /// <param name="from">The <see cref="String" /> value to convert from.</param>
        /// <returns>The converted <see cref="Object" /> value.</returns>
        public Object ConvertFrom(String from)
        {
            // No conversion happens; the same string reference is returned as an Object.
            return from;
        }

        /// <summary>
        /// Converts an instance of <see cref="Object" /> to <see cref="String" />.
        /// </summary>
        /// <param name="to">The <see cref="Object" /> value to convert to.</param>
        /// <returns>The converted <see cref="String" /> value.</returns>
        public String ConvertTo(Object to)
        {
            // Non-string objects give null rather than their ToString text.
            return to as String;
        }
    }
}
