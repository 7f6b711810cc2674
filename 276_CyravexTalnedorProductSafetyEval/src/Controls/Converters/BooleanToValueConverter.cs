/*
 * Maps a boolean to one of two objects set on the converter, TrueValue or FalseValue, and back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    public class BooleanToValueConverter : IValueConverter
    {
        /// <summary>
        /// Gets the false value.
        /// </summary>
        public Object FalseValue { get; set; }

        /// <summary>
        /// Gets the true value.
        /// </summary>
        public Object TrueValue { get; set; }

        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Any non-boolean input, null included, yields FalseValue.
            if ((value is bool) == false)
            {
                return this.FalseValue;
            }

            if ((bool)value == false)
            {
                return this.FalseValue;
            }
            else
            {
                return this.TrueValue;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Converting back gives true only for a value equal to TrueValue; any other value,
            // FalseValue included, gives false.
            return Equals(value, this.TrueValue);
        }
    }
}
