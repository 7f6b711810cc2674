/*
 * Converts between a Pfhd object and its double value so that a Pfhd can be edited through a
 * numeric binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Converter that converts between a <see cref="Pfhd"/> object and a double.
    /// </summary>
    public class PfhdConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a Pfhd, null included, leaves the target unchanged.
            if (value is Pfhd pfhd)
                return pfhd.Value;

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a double becomes a new Pfhd; other input, such as a string, writes nothing to
            // the source.
            if (!(value is double doubleValue))
                return Binding.DoNothing;

            return new Pfhd(doubleValue);
        }
    }
}
