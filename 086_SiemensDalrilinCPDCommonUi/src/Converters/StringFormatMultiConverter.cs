// Missing type of this part, written from its caller (TranslateExtension): formats the translated text (binding 0) with the
// values of the other bindings.
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

/// <summary>
/// Takes the first value as the format text and the other values as its arguments; a text without placeholders or
/// without arguments is returned as it is.
/// </summary>
public class StringFormatMultiConverter : IMultiValueConverter
{
    public static StringFormatMultiConverter Instance { get; } = new StringFormatMultiConverter();

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values == null || values.Length == 0 || values[0] is not string format)
        {
            return null;
        }

        if (values.Length == 1 || !format.Contains('{', StringComparison.Ordinal))
        {
            return format;
        }

        try
        {
            return string.Format(culture, format, values.Skip(1).ToArray());
        }
        catch (FormatException)
        {
            return format;
        }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
