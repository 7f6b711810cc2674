/*
 * Multi-binding converter that picks one of two margins by a flag. The values must arrive as
 * exactly three items in this order: a bool, the normal Thickness and the safety Thickness. Any
 * other count or type yields a fixed fallback margin instead of an error.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters
{
    internal class BoolToSafetyMarginConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Order matters: index 0 is the flag, index 1 is used when it is false and index 2
            // when it is true.
            if (values.Length == 3)
            {
                if (values[0] is bool isUsingSafetyMargin)
                {
                    if (values[1] is Thickness fromUnitMargin)
                    {
                        if (values[2] is Thickness fromUnitSafetyMargin)
                        {
                            return isUsingSafetyMargin ? fromUnitSafetyMargin : fromUnitMargin;
                        }
                    }
                }
            }

            // Reached when a bound value is unresolved or has the wrong type, for example
            // DependencyProperty.UnsetValue while bindings are still loading.
            return new Thickness(-2, 0, 0, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only: the array holds a single DoNothing rather than one entry per target
            // type.
            return [Binding.DoNothing];
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
