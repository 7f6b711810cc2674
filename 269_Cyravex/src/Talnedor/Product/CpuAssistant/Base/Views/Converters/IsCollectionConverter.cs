/*
 * Reports whether the bound value is an IEnumerable<object>. Through covariance this matches
 * collections of reference types, but not a string or a List<int>.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Converters;

internal class IsCollectionConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        return value is IEnumerable<object>;
    }

    public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
