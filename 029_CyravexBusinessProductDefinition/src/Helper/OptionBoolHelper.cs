using System;
using Cyravex.Business.ProductDefinition.Model;

namespace Cyravex.Business.ProductDefinition.Helper
{
    /// <summary>
    /// Functionality for handle nullable boolean values.
    /// </summary>
    public static class OptionBoolHelper
    {
        /// <summary>
        /// Converts a <see cref="NullableBoolValues"/> to a nullable boolean value.
        /// </summary>
        /// <param name="value">The nullable bool value.</param>
        /// <returns><see langword="null"/> if <paramref name="value"/> is equal to <see cref="NullableBoolValues.Null"/>; otherwise the converted nullable boolean value corresponding to the specified nullable bool value.</returns>
        /// <exception cref="System.ArgumentException">Thrown when an unsupported <see cref="NullableBoolValues"/> is given.</exception>
        public static bool? Convert(NullableBoolValues value)
        {
            // The three members map one to one onto the states of bool?; any other value, such as
            // an unnamed cast integer, throws.
            switch (value)
            {
                case NullableBoolValues.Null:
                    return null;
                case NullableBoolValues.True:
                    return true;
                case NullableBoolValues.False:
                    return false;
                default:
                    // An enum can hold values outside its named members, so this branch is
                    // reachable.
                    throw new ArgumentException("Unsupported NullableBoolValues value.");
            }
        }

        /// <summary>
        /// Converts a nullable boolean value to a <see cref="NullableBoolValues"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns> If <paramref name="value"/> is null NullableBoolValues.Null; otherwise the converted <see cref="NullableBoolValues"/> of the specified value.</returns>
        public static NullableBoolValues Convert(bool? value)
        {
            // This is the exact inverse of the enum overload, so a round trip keeps the value.
            if (!value.HasValue)
                return NullableBoolValues.Null;
            return value.Value
                       ? NullableBoolValues.True
                       : NullableBoolValues.False;
        }
    }
}
