/*
 * A multi-binding converter that multiplies all the bound values of type double. Any value of
 * another type is skipped, and ConvertBack leaves the sources untouched.
 */
using System;
using System.Linq;
using System.Windows.Data;
 
namespace Desktop.DQ.UI.Frontend.CableConfigurationControls
{
    public class MultiplyConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result starts from 1.0, so an empty array gives 1.0. For example, {2.0, "x",
            // 3.5} gives 2.0 × 3.5 = 7.0 because the string is ignored, and a boxed int such as 4
            // is ignored too, since it does not match double.
            return values.Aggregate(1.0, (total, next) =>
            {
                if (next is double factor)
                {
                    total *= factor;
                }
                return total;
            });
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // A single DoNothing is returned, so a two-way binding never writes back to any
            // source.
            return new[] { Binding.DoNothing };
        }
    }
}
