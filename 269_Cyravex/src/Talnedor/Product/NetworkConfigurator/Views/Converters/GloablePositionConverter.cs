using System;
using System.Windows;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Converters
{
    public class GloablePositionConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value, null included, yields a zero margin; in the same way, ConvertBack
            // yields position (0,0) for input that is not a Thickness, and it ignores the right
            // and bottom margins.
            if (!(value is GloablePosition))
            {
                return new Thickness(0, 0, 0, 0);
            }
            var pos = (GloablePosition)value;
            return new Thickness(System.Convert.ToDouble(pos.Left), System.Convert.ToDouble(pos.Top), 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is Thickness))
            {
                return new GloablePosition(0, 0);
            }
            var thickness = (Thickness)value;
            return new GloablePosition(thickness.Left, thickness.Top);
        }
    }
}
