/*
 * Maps an IconType value to an Image for XAML bindings: the value is looked up in Lookup.Icon to
 * get a resource key, and that key is resolved against application resources, where it must yield
 * a BitmapImage. Any failed step returns DependencyProperty.UnsetValue, so the binding falls back
 * to its default.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Cyravex.Plugin.Wpf.Converters;

/// <summary>
/// Converter to convert icon type id to a image
/// </summary>
class IconTypeToImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        try
        {
            if (value is not IconType)
            {
                return DependencyProperty.UnsetValue;
            }

            if (!Lookup.Icon.TryGetValue((IconType) value, out string? iconKey))
            {
                return DependencyProperty.UnsetValue;
            }

            // FindResource throws when the key is absent, and the catch below turns that into
            // UnsetValue; a resource that is not a BitmapImage also yields UnsetValue.
            if (Application.Current.FindResource(iconKey) is not BitmapImage imageSource)
            {
                return DependencyProperty.UnsetValue;
            }

            return new Image {Source = imageSource};
        }
        catch
        {
            return DependencyProperty.UnsetValue;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
