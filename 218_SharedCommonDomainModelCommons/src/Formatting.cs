using System.Globalization;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons;

public class Formatting
{
    public static class GuiRelevant
    {
        /// <summary>
        /// Value2String is used for String Representations in general.
        /// </summary>
        public static string Value2String(double value, byte significantDigits, CultureInfo cultureInfo)
        {
            (double roundedValue, long decimalPlaces) = Significance.RoundToSigDigits(value, significantDigits);
            // The decimal places come from the rounding step, so the string shows exactly the
            // significant digits that were kept.
            return Value2StringWithFixDecimalPlaces(roundedValue, decimalPlaces, cultureInfo);
        }

        /// <summary>
        /// Rounds a value to a fixed number of decimal places.
        /// </summary>
        /// <param name="value">The value to round.</param>
        /// <param name="decimalPlaces">The number of decimal places to round to.</param>
        /// <returns>The rounded value as a string.</returns>
        public static string Value2StringWithFixDecimalPlaces(double value, long decimalPlaces, CultureInfo cultureInfo)
        {
            // Fixed-point format with the given number of digits: 3.14159 with 2 gives "3.14".
            // Output uses the given cultureInfo, which decides the decimal separator.
            string roundFormat = $"F{decimalPlaces}";
            return value.ToString(roundFormat, cultureInfo);
        }

        /// <summary>
        /// Used to convert a double value into a string representation.
        /// </summary>
        public static string Double2String(double value, CultureInfo cultureInfo)
        {
            // round to 3 Significant Digits
            return Value2String(value, 3, cultureInfo);
        }

        /// <summary>
        /// Used to handle the standard way to convert double values from property window to string.
        /// </summary>
        public static string Double2String(SZDouble value, CultureInfo cultureInfo)
        {
            // Formats using the significant-digit count carried by the value itself rather than
            // the default of 3.
            return Value2String(value.Value, value.SigDigits, cultureInfo);
        }
    }
}
