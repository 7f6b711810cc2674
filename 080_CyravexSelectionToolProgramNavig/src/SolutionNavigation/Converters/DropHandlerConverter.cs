/*
 * Binding converter that wraps a bound FrameworkElement in a new TreeDropHandler for that element
 * and gives null for any other value; converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.View;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Converters
{
    internal class DropHandlerConverter : IValueConverter
    {
        #region implemented abstract members of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is FrameworkElement e)
            {
                // Each conversion creates a fresh handler, so a rebound element gets a new
                // instance rather than a shared one.
                return new TreeDropHandler(e);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
