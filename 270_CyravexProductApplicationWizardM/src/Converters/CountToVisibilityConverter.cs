/*
 * Turns a bound collection into a Visibility. By default a non-empty sequence shows the element
 * and an empty one collapses it, and IsInverted swaps those two outcomes.
 */
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Linq;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Converters;

public class CountToVisibilityConverter : DependencyObject, IValueConverter
{
    public static readonly DependencyProperty IsInvertedProperty =
        DependencyProperty.Register(nameof(IsInverted), typeof(bool), typeof(CountToVisibilityConverter), new PropertyMetadata(false));

    public bool IsInverted
    {
        get => (bool)GetValue(IsInvertedProperty);
        set => SetValue(IsInvertedProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any() is null when the value is null or not an IEnumerable<object>, such as a list of
        // value types. Null equals neither true nor false, so such input always gives Visible.
        var any = (value as IEnumerable<object>)?.Any();
        return any == IsInverted ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
