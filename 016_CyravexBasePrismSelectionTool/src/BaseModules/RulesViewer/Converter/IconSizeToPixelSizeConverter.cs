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
            // Any value that is not an IconSizes throws instead of falling back to a size.
            if (value is not IconSizes iconSize)
            {
                throw new ArgumentException();
            }

            switch (iconSize)
            {
                case IconSizes._8px:
                    return 8;
                case IconSizes._16px:
                    return 16;
                case IconSizes._24px:
                    return 24;
                case IconSizes._32px:
                    return 32;
                case IconSizes._48px:
                    return 48;
                case IconSizes._64px:
                    return 64;
                case IconSizes._256px:
                    return 256;

                // An enum value without a mapping gives 0 pixels, so the icon takes no visible
                // space.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// One-way only; a two-way binding would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
