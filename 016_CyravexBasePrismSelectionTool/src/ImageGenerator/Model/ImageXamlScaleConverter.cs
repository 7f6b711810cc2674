/*
 * Binding converter that yields an ImageXaml's ImageScaleFactor; any other value, null included,
 * yields 1.0 rather than the 0.5 a bare ImageXaml gives, and ConvertBack always throws
 * NotSupportedException.
 */
namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator.Model
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class ImageXamlScaleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not ImageXaml imageXaml)
            {
                return 1.0;
            }

            return imageXaml.ImageScaleFactor;
        }

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
