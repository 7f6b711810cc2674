/*
 * Turns a bool into an integer for one-way WPF bindings. True yields the number given as the
 * converter parameter, false yields 0, and anything else leaves the target unchanged. Deriving
 * from MarkupExtension lets XAML use the converter inline without declaring a resource.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters
{
    internal class BoolToIntConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                // The parameter is read as a numeric string: with "8", true gives 8 and false
                // gives 0, while a missing or non-numeric parameter falls through to DoNothing.
                if (int.TryParse((string)parameter, out int param))
                {
                    return boolValue ? param : 0;
                }
            }
            return Binding.DoNothing;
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
}
