/*
 * Negates a nullable bool in both directions and leaves null as null. Used as a markup extension,
 * it hands out one shared instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

[ValueConversion(typeof (bool?), typeof (bool?))]
public class BoolInverter : MarkupExtension, IValueConverter
{
    private static BoolInverter m_Instance = new();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A lifted negation keeps null as null. A value that is not a bool makes the cast throw an
        // InvalidCastException.
        return !(bool?)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(bool?)value;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return m_Instance;
    }
}
