/*
 * Shared static brushes for the network configurator views, one per interface or network kind,
 * each parsed once from an ARGB hex string by a BrushConverter.
 */
using System.Windows.Media;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views
{
    public class NetworkConfiguratorBrushes
    {
        public static readonly SolidColorBrush AsInterface = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFDBE00");

        public static readonly SolidColorBrush Ethernet = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF05D737");

        public static readonly SolidColorBrush ProfiBus = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFF00FF");

        /// <summary>
        /// Ethernet and ProfiNet are built from the same color string, so both kinds are drawn in
        /// one color.
        /// </summary>
        public static readonly SolidColorBrush ProfiNet = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF05D737");

        public static readonly SolidColorBrush Dc24Volt = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFF0000");

        public static readonly SolidColorBrush Wireless = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF00FFFF");
    }
}
