/*
 * Turns a width and height into one scale factor relative to a 1200×900 reference. It takes the
 * smaller ratio so both dimensions fit, and never returns less than 0.7.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Converters;

internal class DalrilinScaleConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values == null || values.Length != 2)
        {
            return 1.0;
        }

        // Unboxing throws if either value is not a double.
        double width = (double)values[0];
        double height = (double)values[1];

        double widthScale = width / 1200.0;
        double heightScale = height / 900.0;

        // Example: 960×900 gives min(0.8, 1.0) = 0.8; 600×900 gives 0.5, which is raised to 0.7.
        return Math.Max(Math.Min(widthScale, heightScale), 0.7);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
