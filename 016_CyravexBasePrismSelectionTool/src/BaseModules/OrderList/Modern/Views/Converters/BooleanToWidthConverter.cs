/*
 * Turns a bool into a width for bindings: true yields the double passed as the converter
 * parameter, and anything else yields zero. As a markup extension it hands out one lazily created
 * shared instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    internal class BooleanToWidthConverter : MarkupExtension, IValueConverter
    {
        private static BooleanToWidthConverter _instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(parameter is double) || !(value is bool))
            {
                return 0.0;
            }

            // The conditional's type is double, so the 0 branch comes back as 0.0, not a boxed
            // int.
            return ((bool)value ? (double)parameter : 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new BooleanToWidthConverter());
        }
    }
}
