/*
 * WPF converter from bool to Visibility, exposed as two shared instances. Instance maps true to
 * Visible, and Inverted maps false to Visible.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views.Converters;

internal class BoolToVisibilityConverter : IValueConverter
{
    public static BoolToVisibilityConverter Instance { get; } = new BoolToVisibilityConverter();
    public static BoolToVisibilityConverter Inverted { get; } = new BoolToVisibilityConverter(true);

    private readonly bool _inverted;

    private BoolToVisibilityConverter(bool inverted = false)
    {
        _inverted = inverted;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A value that is not a bool, including null, shows the element as Visible in both modes.
        if (value is bool boolValue)
        {
            if (_inverted)
            {
                boolValue = !boolValue;
            }

            // Collapsed is used rather than Hidden, so a hidden element takes no layout space.
            return boolValue
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        return Visibility.Visible;
    }

    /// <summary>
    /// One-way only: a binding that writes back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
