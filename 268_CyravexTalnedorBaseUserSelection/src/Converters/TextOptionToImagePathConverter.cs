/*
 * Maps a text option key to a pack URI of a PNG icon named after the key's last dot-separated
 * segment.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Converters
{
    public class TextOptionToImagePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not string imageKey)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(imageKey))
            {
                return string.Empty;
            }

            // The key "a.b.Icon" gives "Icon". With no dot, LastIndexOf returns -1, so nothing is
            // removed and the whole key is used.
            var lastSegment = imageKey.Remove(0, imageKey.LastIndexOf('.') + 1);

            return "/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/" + lastSegment + ".png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
