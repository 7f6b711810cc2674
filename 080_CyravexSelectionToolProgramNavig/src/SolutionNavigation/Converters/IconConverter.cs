/*
 * Turns a bound icon value into a displayable element. A resource key string is first looked up in
 * the application resources. An IconType becomes an IconControl of TargetSize, an SVG-backed
 * bitmap becomes an SvgIcon, and any other image source becomes an Image capped at TargetPixels on
 * each side. Other values pass through unchanged, and any exception is logged as a warning and
 * yields null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Wpf.Controls;
using Cyravex.Windows.Controls.Icons;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Converters
{
    internal class IconConverter : IValueConverter
    {
        #region Public Properties

        public double TargetPixels { get; set; } = 16;

        public IconSize TargetSize { get; set; } = IconSize.Normal;

        #endregion

        #region Overrides

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value is string resourceKey)
                {
                    // A blank key becomes null, which then falls through the non-image branch and
                    // is returned as null. FindResource throws for an unknown key, which lands in
                    // the catch.
                    value = string.IsNullOrWhiteSpace(resourceKey) ? null : Application.Current.FindResource(resourceKey);
                }

                if (value is not ImageSource image)
                {
                    if (value is IconType iconType)
                    {
                        return new IconControl { Icon = iconType, Size = TargetSize };
                    }

                    return value;
                }

                // Only a BitmapImage whose UriSource text ends in ".svg" takes the vector path,
                // and the match is case-sensitive. TargetPixels is cast straight to IconSizes.
                if (image is BitmapImage img && img.UriSource != null && img.UriSource.OriginalString.EndsWith(".svg"))
                {
                    return new SvgIcon { IconSource = image, IconSize = (IconSizes)TargetPixels };
                }

                return new Image
                {
                    Source = image,
                    Stretch = Stretch.Uniform,
                    MaxWidth = TargetPixels,
                    MaxHeight = TargetPixels
                };

            }
            catch (Exception e)
            {
                GLog.Warning(this, e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
