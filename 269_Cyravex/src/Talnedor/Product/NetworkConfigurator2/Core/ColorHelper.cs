/*
 * Turns a color code string into a nullable System.Drawing Color through ColorConverter.
 */
using System.Drawing;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Core
{
    internal static class ColorHelper
    {
        public static Color? GetColor(string colorCode)
        {
            var colorConverter = new ColorConverter();
            return (Color?) colorConverter.ConvertFrom(colorCode);
        }
    }
}
