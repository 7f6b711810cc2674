/*
 * Produces a copy of a brush whose opacity is scaled by a second bound value. It falls back to a
 * transparent brush when the inputs are missing or the factor cannot be read as a number.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Cyravex.Windows.Converters.Brush
{
    public class BrushOpacityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values are expected: the brush first and the opacity factor second.
            if (values == null || values.Length != 2 || values[0] is not System.Windows.Media.Brush originalBrush || values[1] == null)
            {
                return System.Windows.Media.Brushes.Transparent;
            }
            try
            {
                var opacity = System.Convert.ToDouble(values[1], CultureInfo.InvariantCulture);
                // Cloning leaves the bound brush untouched, and freezing makes the copy read-only.
                // For example, a brush at opacity 0.5 with a factor of "0.4" gives a result with
                // opacity 0.2.
                var newBrush = originalBrush.Clone();
                newBrush.Opacity = originalBrush.Opacity * opacity;
                newBrush.Freeze();
                return newBrush;
            }
            catch (FormatException)
            {
                return System.Windows.Media.Brushes.Transparent;
            }
            catch (InvalidCastException)
            {
                return System.Windows.Media.Brushes.Transparent;
            }
            catch (OverflowException)
            {
                return System.Windows.Media.Brushes.Transparent;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
