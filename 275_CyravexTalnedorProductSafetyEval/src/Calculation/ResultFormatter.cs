/*
 * Formats results in the culture from ICultureProvider, cutting digits off rather than rounding.
 * Duration floors to fixed decimals, while FormatResult floors to three significant digits in
 * scientific notation. NaN gives "" from FormatResult but an exception from Duration.
 */
using System;
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    public class ResultFormatter
    {
        private readonly ICultureProvider _cultureProvider;

        public ResultFormatter(ICultureProvider cultureProvider)
        {
            _cultureProvider = cultureProvider;
        }
        public string Duration(double value, int decimalPlaces)
        {
            if (decimalPlaces < 0) throw new ArgumentOutOfRangeException(nameof(decimalPlaces));
            if (double.IsNaN(value)) throw new ArgumentException(nameof(value));
            if (double.IsInfinity(value)) throw new ArgumentException(nameof(value));

            var exp = Math.Pow(10, decimalPlaces);
            // The G15 round trip removes binary noise before flooring. For example, 1.15 * 100 is
            // 114.99999999999999; G15 makes it 115, giving 1.15 rather than 1.14.
            value = Math.Floor(double.Parse((value * exp).ToString("G15", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)) / exp;
            return value.ToString($"F{decimalPlaces}", _cultureProvider.GetCurrentCulture());
        }

        public string FormatResult(double result)
        {
            return FormatResult(result, _cultureProvider.GetCurrentCulture());
        }

        public static string FormatResult(double result, CultureInfo culture)
        {
            if (double.IsNaN(result))
                return "";

            var exp = ToExponential(result, 2);
            return exp.ToString("0.00E+00", culture);
        }

        /// <summary>
        /// Keeps precision + 1 significant digits by flooring in decimal. For example, 12345 has
        /// exponent 4 and step 100, so floor(123.45) * 100 = 12300, printed 1.23E+04. Magnitudes
        /// beyond decimal's range make Convert.ToDecimal throw.
        /// </summary>
        private static double ToExponential(double value, int precision)
        {
            if (double.IsNaN(value))
                return value;

            var valueDecimal = Convert.ToDecimal(value);
            var exponent = Math.Floor(Math.Log10(Math.Abs(value)));
            var shiftedDecimal = Convert.ToDecimal(Math.Pow(10, exponent - precision));

            // Zero, or a step too small for decimal, gives a zero step; Math.Floor then returns 0
            // for zero or small positive values.
            if (shiftedDecimal == decimal.Zero)
                return Math.Floor(value);

            var resultDecimal = Math.Floor(valueDecimal / shiftedDecimal) * shiftedDecimal;
            return Convert.ToDouble(resultDecimal);
        }
    }
}
