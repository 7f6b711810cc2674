/*
 * Kinds of hardware catalog entries, implicitly numbered from ForeignProduct 0 to GoToTim 9.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    public enum HardwareCatalogItemTypes
    {
        ForeignProduct,
        FailsafeModule,
        Rack,
        Module,
        Accessory,
        Folder,
        SmartFilter,
        GotoDc24Volt,
        GoToSignalConverter,
        GoToTim
    }
}
