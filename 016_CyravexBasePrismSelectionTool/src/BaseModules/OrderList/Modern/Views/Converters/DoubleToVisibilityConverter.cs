/*
 * Makes an element visible only when the bound double is strictly greater than a double
 * ConverterParameter. As a markup extension, it returns one shared instance for every XAML use.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    [ValueConversion(typeof(double), typeof(Visibility))]
    public class DoubleToVisibilityConverter : MarkupExtension, IValueConverter
    {
        #region Static Fields

        private static DoubleToVisibilityConverter _instance;

        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-double inputs collapse the element; for example, a parameter given as the string
            // "0" in XAML is not a double, so the result is Collapsed.
            if (!(parameter is double) || !(value is double))
            {
                return Visibility.Collapsed;
            }

            return ((double) value > (double) parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new DoubleToVisibilityConverter());
        }

        #endregion
    }
}
