/*
 * Internal string constants: a name prefix and an icon resource path ending in a slash, so an
 * appended file name forms a full path.
 */
namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator
{
    internal struct WlanDistanceConstants
    {
        public const string ConfiguratorPrefix = "WlanDistanceConfigurator";
        public const string ConfiguratorIconPath = "/Tst.Product;component/WlanDistanceConfigurator/Views/Icons/";
    }
}
