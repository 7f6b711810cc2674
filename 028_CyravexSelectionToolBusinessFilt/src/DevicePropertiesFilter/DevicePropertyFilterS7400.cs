/*
 * Runs the base property filter, ties the I/O high-availability item to the CPU high-availability
 * setting, then applies the Siplus rules; a null base result is passed through.
 */
using Cyravex.PropertyGrid;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterS7400 : DevicePropertyFilterBase
{
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterS7400()
    {
        _siplusFilter = new SiplusFilter();
    }

    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        var allPropertyGridItems = base.GetFilteredPropertyItems(deviceFamily, device, productService, equipmentIdentifierService);

        if (allPropertyGridItems is null)
        {
            return null;
        }

        // When the CPU value is the string "False", I/O high availability is disabled in the grid
        // and forced to "False" on the device. First throws if the grid lacks that item.
        if (device.GetProperty("HighlyAvailable.Cpu.S7_400H") as string == bool.FalseString)
        {
            allPropertyGridItems.First(x => x.SettingName == "HighlyAvailable.Io.S7_400H").Enabled = false;
            device.SetProperty("HighlyAvailable.Io.S7_400H", bool.FalseString);
        }
        else
        {
            allPropertyGridItems.First(x => x.SettingName == "HighlyAvailable.Io.S7_400H").Enabled = true;
        }

        _siplusFilter.SetSiplusCatalogProperty(device, allPropertyGridItems);

        return allPropertyGridItems;
    }
}
