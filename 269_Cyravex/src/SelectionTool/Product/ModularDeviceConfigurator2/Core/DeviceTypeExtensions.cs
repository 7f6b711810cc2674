// Product-data questions about a device type that the modular-device configurator asks by the type's id (missing from
// the tree; written from MasterConfiguratorViewModel's placement of racks).
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public static class DeviceTypeExtensions
    {
        /// <summary>True where the device type's product data says that racks are placed as accessories of the device.</summary>
        public static bool RacksHaveToBeAddedAsAccessory(this string deviceTypeId)
        {
            return ServiceHelper.ProductService.GetPropertyValueById(deviceTypeId, nameof(RacksHaveToBeAddedAsAccessory))?.AsBool() == true;
        }
    }
}
