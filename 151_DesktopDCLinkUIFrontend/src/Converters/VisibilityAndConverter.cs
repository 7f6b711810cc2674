/*
 * Multi-binding converter that yields Visible only when every input is Visible. Hidden or
 * Collapsed on any input yields Collapsed, and an empty input list yields Visible. Every value
 * must be a Visibility, or Cast throws. ConvertBack returns no values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DCLink.UI.Frontend.Converters;

public sealed class VisibilityAndConverter : MarkupExtension, IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        return values.Cast<Visibility>().All(x => x == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return Array.Empty<object>();
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
