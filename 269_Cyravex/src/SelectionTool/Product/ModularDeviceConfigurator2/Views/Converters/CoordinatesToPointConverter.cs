/*
 * Turns two bound values into a WPF Point for a multi-binding. The first value becomes Point.X and
 * the second Point.Y. Each is converted to double with the invariant culture.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Converters;

/// <summary>
/// Converter for binding coordinates (double-values) to a point (x and y)
/// </summary>
internal class CoordinatesToPointConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // A null array or any count other than two gives the origin instead of throwing.
        if (values == null || values.Length != 2)
        {
            return new Point(0, 0);
        }

        // The culture argument is ignored, so the string "2.5" always parses as 2.5.
        var yValue = System.Convert.ToDouble(values[0], CultureInfo.InvariantCulture);
        var xValue = System.Convert.ToDouble(values[1], CultureInfo.InvariantCulture);

        return new Point(yValue, xValue);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
