/*
 * WPF binding converter that turns a double into a star-sized GridLength and back, so a bound
 * number can act as a proportional row or column weight, e.g. 2.0 becomes 2* and 2* returns 2.0.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.IdentConfigurator.UI
{
    class DoubleToGridLengthStarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed double passes; an int or decimal throws instead of being widened.
            if (!(value is double))
            {
                throw new ArgumentException("value must be of type double");
            }
            return new GridLength((double)value, GridUnitType.Star);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is GridLength))
            {
                throw new ArgumentException("value must be of type GridLength");
            }
            var length = (GridLength)value;
            // Pixel and Auto lengths are rejected, because their Value is not a star weight and
            // would not survive a round trip.
            if (!length.IsStar)
            {
                throw new ArgumentException("GridUnitType must be Star");
            }
            return length.Value;
        }
    }
}
