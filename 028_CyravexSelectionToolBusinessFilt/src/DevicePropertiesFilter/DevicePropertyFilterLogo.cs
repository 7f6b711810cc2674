/*
 * Applies the base filtering, then passes the device and its non-null list to
 * SiplusFilter.SetSiplusCatalogProperty and returns that same list. A null result from the base
 * filter is returned before the SiplusFilter step runs.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterLogo : DevicePropertyFilterBase
{
    /// <summary>
    /// Built once per filter instance in the constructor and shared by all calls on it.
    /// </summary>
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterLogo()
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
