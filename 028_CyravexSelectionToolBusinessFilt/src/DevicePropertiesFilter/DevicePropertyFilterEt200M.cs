/*
 * Adds two steps to the base filtering: a SiplusFilter pass, then a rule that enables the
 * ActiveBackplaneBus item when the device has a string RedundantInterfacemodule value. Null from
 * the base filter is returned as null.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterEt200M : DevicePropertyFilterBase
{
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterEt200M() {
        _siplusFilter = new SiplusFilter();
    }

    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        var deviceProperties = base.GetFilteredPropertyItems(deviceFamily, device, productService, equipmentIdentifierService);
        if (deviceProperties == null)
        {
            return null;
        }

        _siplusFilter.SetSiplusCatalogProperty(device, deviceProperties);

        var redundancyProp = deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "ActiveBackplaneBus");
        if (redundancyProp == null)
        {
            return deviceProperties;
        }

        // Any string value enables the item, whatever its content. A missing or non-string value
        // leaves Enabled as the product service set it, because this code only ever sets it to
        // true.
        var reduntantValue = device.GetProperty("RedundantInterfacemodule") as string;
        if (reduntantValue == null)
        {
            return deviceProperties;
        }

        redundancyProp.Enabled = true;
        return deviceProperties;
    }
}
