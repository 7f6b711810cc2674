using Cyravex;
using Cyravex.Text;
using System;
using System.Globalization;
using System.Linq;

namespace Cyravex
{
    /// <summary>
    /// Static class to provide helper methods for numeric string handling and conversion.
    /// </summary>
    public static class NumericStringHelper
    {
        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is equal to the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <returns><see langword="true" /> if the specified strings are numerical equal; otherwise, <see langword="false" />.</returns>
        /// <exception cref="System.FormatException">Thrown if the input string in incorrect format.</exception>
        public static bool Equal<T>(String left, String right) where T : struct
        {
            // Uses the invariant culture, so "1.5" parses as one and a half and a comma is read as
            // a group separator, whatever the machine's culture.
            return Equal<T>(left, right, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is equal to the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns><see langword="true" /> if the specified strings are numerical equal; otherwise, <see langword="false" />.</returns>
        /// <exception cref="System.FormatException">Thrown if the input string in incorrect format.</exception>
        public static bool Equal<T>(String left, String right, IFormatProvider provider) where T : struct
        {
            // A null or empty string becomes default(T), so "" and "0" compare as equal; a string
            // that does not parse throws FormatException from Convert.ChangeType.
            var leftT = ToType<T>(left, provider);
            var rightT = ToType<T>(right, provider);

            // Both operands are already of type T, so the comparison is numeric: "10" and "10.0"
            // are equal as Double although the strings differ.
            return NumericHelper.Equal(leftT, rightT);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is greater than the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <returns><see langword="true" /> if left is greater than right; otherwise, <see langword="false" />.</returns>
        public static bool GreaterThan<T>(String left, String right)
        {
            // T has no struct constraint here, unlike Equal, so any type that Convert.ChangeType
            // can produce is accepted at compile time.
            return GreaterThan<T>(left, right, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is greater than the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns><see langword="true" /> if left is greater than right; otherwise, <see langword="false" />.</returns>
        public static bool GreaterThan<T>(String left, String right, IFormatProvider provider)
        {
            // Each side is parsed independently with the same provider; a parse failure on either
            // side throws before any comparison is made.
            var leftT = ToType<T>(left, provider);
            var rightT = ToType<T>(right, provider);

            return NumericHelper.GreaterThan(leftT, rightT);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is greater than or equal to the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <returns><see langword="true" /> if left is greater than or equal to right; otherwise, <see langword="false" />.</returns>
        public static bool GreaterThanOrEqual<T>(String left, String right)
        {
            return GreaterThanOrEqual<T>(left, right, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is greater than or equal to the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns><see langword="true" /> if left is greater than or equal to right; otherwise, <see langword="false" />.</returns>
        public static bool GreaterThanOrEqual<T>(String left, String right, IFormatProvider provider)
        {
            // A null or empty operand is treated as default(T), so GreaterThanOrEqual<Int32>("",
            // "0") is true.
            var leftT = ToType<T>(left, provider);
            var rightT = ToType<T>(right, provider);

            return NumericHelper.GreaterThanOrEqual(leftT, rightT);
        }

        /// <summary>
        /// Determines whether the specified value is numeric.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><see langword="true" /> if specified value is numeric; otherwise, <see langword="false" />.</returns>
        public static bool IsNumeric(String value)
        {
            // Parsing is done as Double under the invariant culture, so "1,5" counts as numeric
            // only if the comma is accepted as a group separator.
            return IsNumeric(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Determines whether the specified value is numeric.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns><see langword="true" /> if specified value is numeric; otherwise, <see langword="false" />.</returns>
        public static bool IsNumeric(String value, IFormatProvider provider)
        {
            // Any exception, not only FormatException, is turned into false, including an overflow
            // or a provider that cannot handle Double.
            try
            {
                // An empty or null string would return default(Double) without throwing, so it is
                // rejected before the conversion.
                if (String.IsNullOrEmpty(value))
                {
                    return false;
                }

                ToType<Double>(value, provider);
                return true;
            }

            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is less than the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <returns><see langword="true" /> if left is less than right; otherwise, <see langword="false" />.</returns>
        public static bool LessThan<T>(String left, String right)
        {
            return LessThan<T>(left, right, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is less than the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns><see langword="true" /> if left is less than right; otherwise, <see langword="false" />.</returns>
        public static bool LessThan<T>(String left, String right, IFormatProvider provider)
        {
            // Parsing happens before the comparison, so a malformed right operand throws even when
            // the left one alone would decide the result.
            var leftT = ToType<T>(left, provider);
            var rightT = ToType<T>(right, provider);

            return NumericHelper.LessThan(leftT, rightT);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is less than or equal to the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <returns><see langword="true" /> if left is less than or equal to right; otherwise, <see langword="false" />.</returns>
        public static bool LessThanOrEqual<T>(String left, String right)
        {
            return LessThanOrEqual<T>(left, right, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks if the the specified <paramref name="left" /> string is less than or equal to the the specified <paramref name="right" /> string as number.
        /// </summary>
        /// <typeparam name="T">The type to compare.</typeparam>
        /// <param name="left">The left string to compare.</param>
        /// <param name="right">The right string to compare.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns><see langword="true" /> if left is less than or equal to right; otherwise, <see langword="false" />.</returns>
        public static bool LessThanOrEqual<T>(String left, String right, IFormatProvider provider)
        {
            // Empty input on either side compares as default(T), which is zero for the numeric
            // types.
            var leftT = ToType<T>(left, provider);
            var rightT = ToType<T>(right, provider);

            return NumericHelper.LessThanOrEqual(leftT, rightT);
        }

        /// <summary>
        /// Converts the specified string to the specific type.
        /// </summary>
        /// <typeparam name="T">The targeting type.</typeparam>
        /// <param name="str">The string to convert.</param>
        /// <returns>The target type converted.</returns>
        /// <exception cref="System.FormatException">Thrown if the input string in incorrect format.</exception>
        public static T ToType<T>(this String str)
        {
            // This check repeats the one in the overload below; an empty string returns default(T)
            // and never reaches Convert.ChangeType.
            if (String.IsNullOrEmpty(str))
            {
                return default(T);
            }

            // The invariant culture fixes the decimal mark to a dot regardless of the current
            // thread culture.
            return ToType<T>(str, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the specified string to the specific type.
        /// </summary>
        /// <typeparam name="T">The targeting type.</typeparam>
        /// <param name="str">The string to convert.</param>
        /// <param name="provider">An object that supplies culture-specific formatting information.</param>
        /// <returns>The target type converted.</returns>
        /// <exception cref="System.FormatException">Thrown if the input string in incorrect format.</exception>
        public static T ToType<T>(String str, IFormatProvider provider)
        {
            // Null and empty both map to default(T); whitespace-only strings are not caught here
            // and go on to the conversion.
            if (String.IsNullOrEmpty(str))
            {
                return default(T);
            }

            // Convert.ChangeType throws InvalidCastException for types that are not IConvertible
            // and OverflowException when the number exceeds T's range; neither is caught.
            return (T)Convert.ChangeType(str, typeof(T), provider);
        }

        /// <summary>
        /// Try to parse the input string to a <see langword="double" /> value.
        /// </summary>
        /// <param name="inputString">The string to parse.</param>
        /// <param name="value">The value parsed out.</param>
        /// <returns><see langword="true" /> if success, <see langword="false" /> otherwise.</returns>
        public static bool TryParseValue(String inputString, out Double value)
        {
            // The first attempt treats comma and dot as interchangeable, and whichever of them
            // appears last is taken as the decimal mark.
            var separator = new[] { @",", @"." };

            if (TryParseValue(inputString, out value, separator))
            {
                return true;
            }

            // The fallback uses the UI culture's separators, which matters only when the culture's
            // marks differ from comma and dot, such as a space or apostrophe group separator.
            var decimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            var groupSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator;
            separator = new[] { decimalSeparator, groupSeparator };

            // value is overwritten by this second attempt, so a failed first attempt leaves no
            // trace in the result.
            if (TryParseValue(inputString, out value, separator))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// separators must hold at least two distinct strings; the first one not chosen as the
        /// decimal mark becomes the group mark, and any further entries are ignored.
        /// </summary>
        private static bool TryParseValue(String inputString, out Double value, String[] separators)
        {
            if (String.IsNullOrEmpty(inputString))
            {
                value = 0;
                return false;
            }

            var decimalSeparator = "";
            // Starts below -1 so that when no separator occurs (LastIndexOf returns -1) the first
            // candidate still wins; for "1234" the decimal mark becomes ",".
            var lastIndex = Int32.MinValue;

            foreach (var separator in separators)
            {
                // The separator found furthest right wins: in "1.234,5" the comma at index 5 beats
                // the dot at index 1, so comma is the decimal mark.
                var separatorIndex = inputString.LastIndexOf(separator, StringComparison.Ordinal);

                // Strict comparison keeps the earlier array entry on ties, which happens only when
                // neither separator is present.
                if (separatorIndex > lastIndex)
                {
                    lastIndex = separatorIndex;
                    decimalSeparator = separator;
                }
            }

            // Throws if every entry equals the decimal mark, for example when a culture's decimal
            // and group separators are the same string.
            var groupSeparator = separators.First(s => s != decimalSeparator);

            // Group separators are removed before counting, so "1.234.567,8" becomes "1234567,8".
            inputString = inputString.Replace(groupSeparator, String.Empty);

            // More than one decimal mark after group removal means the text is ambiguous, so
            // parsing is rejected with NaN and false.
            if (inputString.Count(decimalSeparator) > 1)
            {
                value = Double.NaN;
                return false;
            }

            // Starts from the UI culture so that signs and other number settings follow it, while
            // only the two separators are overridden.
            var customCulture = new CultureInfo(CultureInfo.CurrentUICulture.Name)
            {
                NumberFormat =
                {
                    NumberDecimalSeparator = decimalSeparator,
                    NumberGroupSeparator = groupSeparator
                }
            };

            // NumberStyles.Any also admits currency symbols, exponents, parentheses and
            // surrounding whitespace.
            if (Double.TryParse(inputString, NumberStyles.Any, customCulture, out value))
            {
                return true;
            }

            // On failure value is set to zero, whereas the ambiguous-separator path above leaves
            // NaN.
            value = 0;
            return false;
        }
    }
}
