/*
 * One-way WPF converter that returns the double ConverterParameter as the width when the bound
 * bool is true, and 0.0 otherwise.
 */
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views.Converters;

internal class BooleanToWidthConverter : IValueConverter
{
    public static BooleanToWidthConverter Instance { get; } = new BooleanToWidthConverter();

    private BooleanToWidthConverter()
    {
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The parameter must be a boxed double. A plain string parameter written in XAML fails
        // this check and yields 0.0.
        if (parameter is not double valueWhenTrue || value is not bool boolValue)
        {
            return 0.0;
        }

        return boolValue ? valueWhenTrue : 0.0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
