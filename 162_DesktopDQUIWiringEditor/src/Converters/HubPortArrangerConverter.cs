/*
 * Splits exactly six hub ports into two display columns of three, chosen by the parameter string
 * "0" or "1". Column 0 takes ports 5, 1 and 0 in that order, and column 1 takes ports 2, 3 and 4.
 * A non-array value, any other length, an unparsable parameter or any other column index leaves
 * the target unchanged.
 */
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters;

public sealed class HubPortArrangerConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not PortViewModel[] ports ||
            ports.Length != 6 ||
            !int.TryParse(parameter as string, out int columnIndex))
        {
            return Binding.DoNothing;
        }

        return columnIndex switch
        {
            0 => new[] { ports[5], ports[1], ports[0] },
            1 => new[] { ports[2], ports[3], ports[4] },
            _ => Binding.DoNothing
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
