/*
 * Multi-binding converter that packs exactly two inputs, an int followed by a string, into an
 * (int, string) tuple. Any other count, order or type returns Binding.DoNothing, so the target
 * keeps its value. ConvertBack never writes back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class GroupSelectorItemConverter : MarkupExtension, IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values is [int intValue, string text])
        {
            return (intValue, text);
        }

        return Binding.DoNothing;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return new[] { Binding.DoNothing };
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
