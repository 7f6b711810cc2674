/*
 * Adds two steps to the base filtering: a SiplusFilter pass, then enabling the FailsafeType item
 * when the device's Failsafe property is truthy.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterEt200S : DevicePropertyFilterBase
{
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterEt200S()
    {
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

        var failsafeType = deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "FailsafeType");
        // Both the device value and the FailsafeType item must exist. A value that is not truthy
        // leaves Enabled as the list came, because this filter only ever turns it on.
        var failsafeVale = device.GetProperty("Failsafe");
        if (failsafeVale == null || failsafeType == null)
        {
            return deviceProperties;
        }

        if (failsafeVale.IsTruthy())
        {
            failsafeType.Enabled = true;
        }

        return deviceProperties;
    }
}
