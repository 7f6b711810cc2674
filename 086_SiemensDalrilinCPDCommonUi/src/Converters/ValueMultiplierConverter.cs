/*
 * Multiplies a bound number by the converter parameter and divides by it when converting back.
 * Used as a markup extension, it hands out one shared instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

/// <summary>
/// A converter to convert a value by multiplying it by a specified parameter.
/// </summary>
public class ValueMultiplierConverter : MarkupExtension, IValueConverter
{
    private static readonly ValueMultiplierConverter m_Instance = new();

    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value is read with the binding culture and passed through unchanged if it cannot be
        // read. The parameter is read with the invariant culture.
        if (!Utility.TryReadDoubleValueFromObject(value, out var doubleValue, culture))
            return value;

        if (!Utility.TryReadDoubleValueFromObject(parameter, out var factor, CultureInfo.InvariantCulture))
            return null;

        // A parameter of zero, within double.Epsilon, yields null. ConvertBack makes the same
        // check, so it never divides by zero.
        if (Math.Abs(factor) <= double.Epsilon)
            return null;

        return doubleValue * factor;
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!Utility.TryReadDoubleValueFromObject(value, out var doubleValue, culture))
            return value;

        if (!Utility.TryReadDoubleValueFromObject(parameter, out var factor, CultureInfo.InvariantCulture))
            return null;

        if (Math.Abs(factor) <= double.Epsilon)
            return null;

        // With parameter "0.5", a value of 4 converts to 2 and 2 converts back to 4.
        return doubleValue / factor;
    }
    
    /// <inheritdoc />
    public override object ProvideValue(IServiceProvider serviceProvider) => m_Instance;
}
