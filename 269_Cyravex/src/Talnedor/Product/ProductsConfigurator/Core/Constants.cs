/*
 * Prefix and icon path for two configurators. Both use the same icon path, and each prefix equals
 * the RootName of the matching StructureNames struct.
 */
namespace Cyravex.Talnedor.Product.ProductsConfigurator.Core
{
    internal static class Constants
    {
        public struct SoftwareController
        {
            public const string ConfiguratorPrefix = "SoftwareControllerConfigurator";
            public const string ConfiguratorIconPath = @"/Cyravex.Tst.Product.ProductsConfigurator;component/Resources/ProductsConfigurator_Icon.ico";
        }

        public struct OpenDevelopmentKit
        {
            public const string ConfiguratorPrefix = "OpenDevelopmentKitConfigurator";
            public const string ConfiguratorIconPath = @"/Cyravex.Tst.Product.ProductsConfigurator;component/Resources/ProductsConfigurator_Icon.ico";
        }
    }
}
