/*
 * Runs the base filtering first, then gives the resulting list and the device to
 * SiplusFilter.SetSiplusCatalogProperty before returning the list. When the base filter yields
 * null, that null is returned and the SiplusFilter step is skipped.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

internal class DevicePropertyFilterS71200 : DevicePropertyFilterBase
{
    /// <summary>
    /// Assigned once in the constructor, so every call on this instance uses the same SiplusFilter.
    /// </summary>
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterS71200()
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

        return deviceProperties;
    }
}
