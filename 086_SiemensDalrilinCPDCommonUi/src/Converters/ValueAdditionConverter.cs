/*
 * Adds the converter parameter to a bound number and subtracts it again when converting back. Both
 * numbers are read through Utility.TryReadDoubleValueFromObject.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

/// <summary>
/// A converter that converts a value by adding a specified parameter to the value
/// </summary>
public class ValueAdditionConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value is read with the binding culture; a value that cannot be read is passed
        // through unchanged.
        if (!Utility.TryReadDoubleValueFromObject(value, out var doubleValue, culture))
            return value;

        // The parameter is read with the invariant culture, so "2.5" works in any UI culture. A
        // parameter that cannot be read yields null.
        if (!Utility.TryReadDoubleValueFromObject(parameter, out var factor, CultureInfo.InvariantCulture))
            return null;

        return doubleValue + factor;
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!Utility.TryReadDoubleValueFromObject(value, out var doubleValue, culture))
            return value;

        if (!Utility.TryReadDoubleValueFromObject(parameter, out var factor, CultureInfo.InvariantCulture))
            return null;

        // With value 12.5 and parameter "2.5", this gives back 10, the input that Convert turned
        // into 12.5.
        return doubleValue - factor;
    }
}
