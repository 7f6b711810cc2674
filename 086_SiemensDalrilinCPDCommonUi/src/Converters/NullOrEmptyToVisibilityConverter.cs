/*
 * Shows a value when it is non-null and, for anything enumerable, non-empty; otherwise it
 * collapses it. A bool parameter, or a string that bool.TryParse reads as true, reverses the
 * result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

public class NullOrEmptyToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var switchValue = false;

        if (parameter is bool parsedValue || bool.TryParse(parameter?.ToString(), out parsedValue))
        {
            switchValue = parsedValue;
        }

        // Strings are enumerable, so "" counts as empty. With an empty list and parameter "True",
        // the result is Visible.
        var isEmpty = value == null || value is IEnumerable ie && IsEmpty(ie);

        return switchValue ? isEmpty ? Visibility.Visible : Visibility.Collapsed :
            isEmpty ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    private static bool IsEmpty(IEnumerable enumerable)
    {
        // Only the first element is requested, so a long sequence is not walked.
        return !enumerable.GetEnumerator().MoveNext();
    }
}
