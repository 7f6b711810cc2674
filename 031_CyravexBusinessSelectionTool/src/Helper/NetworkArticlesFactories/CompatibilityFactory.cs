/*
 * Chooses the network-compatibility strategy for a device by switching on its product type string,
 * so callers can work through the common interface without knowing which product family they hold.
 */
using Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories
{
    internal static class CompatibilityFactory
    {
        public static INetworkArticleCompatibility GetProvider(Device device, IProductService productService)
        {
            // A null device gives a null product type, which matches no case, so the default
            // strategy is built with a null device.
            switch (device?.ProductType)
            {
                case "UnknownDeviceType":
                    return new UnknownDeviceTypeCompatibility(device);
                case "OtherDevice":
                    return new OtherDeviceCompatibility(device);
                case "DalrilinActConfigurator":
                    return new DalrilinActConfiguratorCompatibility(device, productService);
                case "ComfortPanelPro":
                    return new ComfortPanelProCompatability(device);
                case "ExtensionUnit":
                    return new ExtensionUnitCompatability(device);
                // All eight product types share one strategy, while the generic "PowerSupply" and
                // "SitopPsu8600" below each get their own class.
                case "SitopCompact":
                case "LogoPower":
                case "SitopSmart":
                case "SitopPsu6200":
                case "SitopModular":
                case "SitopLite":
                case "SitopSpecialDesign":
                case "SitopDcConverter":
                    return new SitopCompatibility(device, productService);
                case "PowerSupply":
                    return new SitopUnspecifiedCompatibility(device);
                // Only some strategies take the product service, so the service is passed to those
                // constructors alone.
                case "SitopPsu8600":
                    return new Sitop8600Compatibility(device, productService);
                case "Sinumerik808DAdvanced":
                    return new Sinumeric808DAdvancedCompatibility(device);
                // Every unlisted product type, and a null one, ends here.
                default:
                    return new DefaultCompatibility(device, productService);
            }
        }
    }
}
