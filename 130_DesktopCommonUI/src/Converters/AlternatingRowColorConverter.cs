/*
 * Turns a row's even flag into a colour string for alternating row backgrounds, taken from a
 * two-part parameter or from a fixed pair of blues.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.Common.UI.Converters
{
    /// <summary>
    /// Converter that changes the color of the adjacent lines
    /// </summary>
    public class AlternatingRowColorConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true counts as even; null or any other type is treated as odd.
            bool rowIsEven = (value as bool?) == true;

            string parameterString = parameter as string;

            if (!string.IsNullOrEmpty(parameterString))
            {
                // The parameter reads "oddColour|evenColour"; odd rows take the first part, even
                // rows the second.
                string[] parameterValues = parameterString.Split('|');

                if (!rowIsEven)
                {
                    return parameterValues[0];
                }
                else
                {
                    return parameterValues[1];
                }
            }
            else
            {
                // Without a parameter the colour is the ARGB hex including alpha, so even rows get
                // "#FFADD8E6".
                string colorId = rowIsEven ? Color.LightBlue.ToArgb().ToString("X") : Color.LightSkyBlue.ToArgb().ToString("X");

                return "#" + colorId;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
