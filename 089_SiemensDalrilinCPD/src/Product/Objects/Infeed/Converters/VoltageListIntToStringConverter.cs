/*
 * Turns a sequence of int voltages into a list of strings such as "AC 400" for display, and works
 * in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Converters;

public class VoltageListIntToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any value that is not an IEnumerable<int>, including null, falls through and yields null
        // rather than an empty list.
        if (value is System.Collections.Generic.IEnumerable<int> voltages)
        {
            var converted = new System.Collections.Generic.List<string>();

            foreach (var voltage in voltages)
            {
                converted.Add($"AC {voltage}");
            }

            return converted;
        }

        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Converting edited text back is not supported, so bindings using this converter must be
        // one-way.
        throw new NotSupportedException();
    }
}
