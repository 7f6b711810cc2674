/*
 * Maps an IconSizes value to its edge length in pixels for WPF bindings, for example Small32 to
 * 32, and converts in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Windows.Controls.Icons;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Converter
{
    internal class IconSizeToPixelSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an IconSizes, null included, throws ArgumentException instead
            // of returning a fallback.
            if (value is not IconSizes iconSize)
            {
                throw new ArgumentException();
            }

            switch (iconSize)
            {
                case IconSizes.Micro8:
                    return 8;
                case IconSizes.Mini16:
                    return 16;
                case IconSizes.ToolBar24:
                    return 24;
                case IconSizes.Small32:
                    return 32;
                case IconSizes.Middle48:
                    return 48;
                case IconSizes.Large64:
                    return 64;
                case IconSizes.ExtraLarge256:
                    return 256;

                // An IconSizes value outside the listed cases yields 0 rather than an error.
                default:
                    return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
