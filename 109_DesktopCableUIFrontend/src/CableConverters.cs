// Missing from the first commit: the converters that CableLayoutSettings hands to the cable views.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Desktop.Cable.UI.Frontend.Common;

namespace Desktop.Cable.UI.Frontend;

/// <summary>
/// Collapses an element for true and shows it for false.
/// </summary>
public class NegateBooleanToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is true ? Visibility.Collapsed : Visibility.Visible;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is not Visibility.Visible;
}

/// <summary>
/// Draws a cable connection in the brush of its colour kind.
/// </summary>
public class CableConnectionColorTypeToBrushConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is CableConnectionColorType colorType ? colorType.GetBrush() : null;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        Binding.DoNothing;
}
