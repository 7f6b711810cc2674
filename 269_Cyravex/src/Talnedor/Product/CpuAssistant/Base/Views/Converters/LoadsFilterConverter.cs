/*
 * Returns a new ObservableCollection holding the load detail items whose LoadContext equals the
 * string converter parameter. It is a copy taken at conversion time. A value that is not a load
 * collection, or a missing or empty parameter, yields null. Conversion is one-way only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Converters;

internal class LoadsFilterConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        if (value is not IEnumerable<ILoadDetailItem> loads || parameter is not string
            desiredLoadContext
            || string.IsNullOrEmpty(desiredLoadContext))
        {
            return null;
        }

        return new ObservableCollection<ILoadDetailItem>(loads.Where(load =>
            load.LoadContext == desiredLoadContext));
    }

    public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
