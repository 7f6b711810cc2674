/*
 * Binds a MemoryCardSource value to one boolean per option. Convert reports whether the bound
 * value equals the option given as parameter, and ConvertBack writes that option back only when
 * the control turns true.
 */
using System;
using System.Windows.Data;
using Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel;

namespace Cyravex.Talnedor.Product
{
    public class MemoryCardToIsSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (MemoryCardSource)value == (MemoryCardSource)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False returns Binding.DoNothing, so the source keeps the option another control has
            // just set.
            if (!(bool)value)
            {
                return Binding.DoNothing;
            }
            return parameter;
        }
    }
}
