using System.Globalization;


namespace Cyravex.Business.ProductDefinition.Helper
{
    /// <summary>
    /// Both methods accept thousands separators, signs and surrounding spaces under invariant
    /// culture, so "1,000" gives 1000.
    /// </summary>
    public class IntegerValueHelper
    {
        /// <summary>
        /// Determines whether the specified value is integer.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified value is integer; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool IsInteger(object value)
        {
            // A null value throws instead of returning false.
            return int.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// Parses to int.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value parsed to int. Warning: If <paramref name="value"/> is null exception will be thrown </returns>
        public static int ParseToInt(object value)
        {
            // Throws FormatException or OverflowException when the text is not an integer in
            // range; check with IsInteger first.
            return Int32.Parse(value.ToString(), NumberStyles.Any,
                               CultureInfo.InvariantCulture);
        }
    }
}
