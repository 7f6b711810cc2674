/*
 * Decides whether the rated-power field is shown from two bound values: a frequency flag and a
 * pole/speed/frequency selection. It is visible only when the flag is false and the selection maps
 * to 50 or 60.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Desktop.Motor.UI.Backend.Common;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.UI.Frontend.Utilities
{
    public class RatedPowerVisibilityMultiValueConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-bool first value collapses the field.
            var baseTypeIsFrequency = values[0] as bool?;
            if (baseTypeIsFrequency == null)
            {
                return Visibility.Collapsed;
            }
            var poleSpeedFrequencySelection = values[1] as SingleSelectDimSpec<PoleSpeedFrequencySelection>;
            var frequencyVisibilityFunc = poleSpeedFrequencySelection?.Value.GetMotorFrequencySelection();
            if (frequencyVisibilityFunc == null)
            {
                return Visibility.Collapsed;
            }

            // For example, false with 60 gives Visible, true with 50 gives Collapsed, and false
            // with any other frequency gives Collapsed.
            return baseTypeIsFrequency == false && (frequencyVisibilityFunc == 50 || frequencyVisibilityFunc == 60)
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way converter; back-conversion yields no value.
            return new object[] { DependencyProperty.UnsetValue };
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
