/*
 * Shows an element only when the bound SafetyIntegrityLevel or PerformanceLevel equals the level
 * given as the converter parameter, so several elements can each be tied to a single level.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Converter that converts <see cref="SafetyIntegrityLevel"/> to a <see cref="Visibility"/> value.
    /// </summary>
    public class RequiredLevelVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            if (value is SafetyIntegrityLevel level)
            {
                // The parameter must be of the same enum type as the value; a PerformanceLevel
                // parameter with a SafetyIntegrityLevel value leaves the target unchanged.
                if (!(parameter is SafetyIntegrityLevel expectedLevel))
                    return Binding.DoNothing;

                return level == expectedLevel ? Visibility.Visible : Visibility.Collapsed;
            }

            if (value is PerformanceLevel performanceLevel)
            {
                if (!(parameter is PerformanceLevel expectedPerformanceLevel))
                    return Binding.DoNothing;

                return performanceLevel == expectedPerformanceLevel ? Visibility.Visible : Visibility.Collapsed;
            }

            // Values of any other type, like null above, leave the target unchanged.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
