/*
 * Turns a nullable boolean selection flag into a WPF stroke dash pattern: false gives a shared
 * 4-on, 2-off dash collection, while true, null or any non-boolean value gives null, a solid line.
 * As its own markup extension, it can be used inline in XAML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Desktop.Cable.UI.Frontend;

public class IsCableSelectedToDoubleCollectionConverter : MarkupExtension, IValueConverter
{
    private static DoubleCollection CableStrokeDashes { get; } = [.. new List<double> { 4, 2 }];

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        bool? isSelected = value as bool?;
        try
        {
            if (isSelected.HasValue)
            {
                return isSelected.Value ? null : CableStrokeDashes;
            }
            return null;
        }catch (Exception)
        {
            return null;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returning Binding.DoNothing leaves the bound source unchanged.
        return Binding.DoNothing;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
