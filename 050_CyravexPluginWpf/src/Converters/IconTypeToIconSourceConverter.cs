// IconTypeToIconSourceConverter: turns a plug-in IconType into the icon's image source (missing from the first
// commit; 016 uses it in XAML and from script code). Same lookup as IconTypeToImageConverter, without the Image element.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Cyravex.Plugin.Wpf.Converters;

public class IconTypeToIconSourceConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not IconType iconType || !Lookup.Icon.TryGetValue(iconType, out string? iconKey))
        {
            return DependencyProperty.UnsetValue;
        }

        return Application.Current?.TryFindResource(iconKey) as BitmapImage ?? DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
