// BaseDeviceCatalogItems: ids of the command entries that the product data puts into a base device's hardware catalog.
namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    /// <summary>
    /// The catalog entries with these ids are no articles: choosing one runs the command the hardware catalog
    /// binds to the id (open the 24 V configurator, add a signal converter or a TIM to the device).
    /// </summary>
    internal static class BaseDeviceCatalogItems
    {
        public const string GoToDc24VoltCommand = nameof(GoToDc24VoltCommand);

        public const string GoToSignalConverterCommand = nameof(GoToSignalConverterCommand);

        public const string GoToTimCommand = nameof(GoToTimCommand);
    }
}
