/*
 * Supplies a border brush from a bool. When the value is true it returns the DrawingBrush passed
 * as the converter parameter, and otherwise a transparent brush, so the shading can be switched on
 * and off without a trigger.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Desktop.DQ.UI.WiringEditor.Converters
{
    internal class BoolToShadedBorderBrushConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                // A parameter that is not a DrawingBrush, such as a plain resource key string,
                // makes true behave like false.
                if (parameter is DrawingBrush brush)
                {
                    if (boolValue)
                    {
                        return brush;
                    }
                }
            }

            // Returns Transparent rather than DoNothing, so a false value actively clears any
            // brush that was shown before.
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
