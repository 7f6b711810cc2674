/*
 * Multi-binding converter that returns Visible when at least one bound value is non-null. It
 * returns Hidden, which keeps the layout space, when the array is null, empty or all null.
 * Converting back throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.SLD.Converters
{
    internal class NullableToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Any(value => value != null))
            {
                return Visibility.Visible;
            }

            return Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
