// Written from its caller (050 IncludeForXaml, which links it for the plug-ins' XAML): true when the bound number is
// greater than or equal to the converter parameter.
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Base.Windows.SelectionTool.Converters;

public class GreaterOrEqualConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || parameter == null)
        {
            return false;
        }

        var number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        var limit = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
        return number >= limit;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException("A comparison cannot be converted back.");
    }
}
