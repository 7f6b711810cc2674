/*
 * Formats a bound voltage for display by putting "AC " in front of it, and strips that prefix when
 * converting back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Converters;

public class VoltageIntToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return $"AC {value}";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return null;
        }

        // Trim removes any A, C or space characters at either end, so "AC 480" becomes the string
        // "480", not an int.
        return value.ToString().Trim('A', 'C', ' ');
    }
}
