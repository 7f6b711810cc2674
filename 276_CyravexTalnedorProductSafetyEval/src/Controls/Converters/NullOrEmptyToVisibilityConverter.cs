/*
 * Collapses an element when its bound value is null, an empty string or not a string at all, and
 * shows it otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Determines the visibility of a tooltip based on its contents.
    /// </summary>
    public class NullOrEmptyToVisibilityConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: nothing is written back to the source.
            return Binding.DoNothing;
        }
    }
}
