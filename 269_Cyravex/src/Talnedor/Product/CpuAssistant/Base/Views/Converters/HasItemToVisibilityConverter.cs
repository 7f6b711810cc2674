/*
 * Returns Visible when at least one load detail item's LoadContext equals the string converter
 * parameter. A value that is not a load collection, or a missing or empty parameter, gives
 * Collapsed. Conversion is one-way only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Converters;

internal class HasItemToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        if (value is not IEnumerable<ILoadDetailItem> loads || parameter is not string
            desiredLoadContext
            || string.IsNullOrEmpty(desiredLoadContext))
        {
            return Visibility.Collapsed;
        }

        return loads.Any(item => item.LoadContext == desiredLoadContext)
            ? Visibility.Visible
            : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
