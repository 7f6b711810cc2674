/*
 * Runs the base filtering and then hands the list to SiplusFilter.SetSiplusCatalogProperty with
 * the device, returning the same list. A null list from the base filter returns null before the
 * SiplusFilter call.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterEt200Sp : DevicePropertyFilterBase
{
    /// <summary>
    /// Created once in the constructor and reused for every call on this filter instance.
    /// </summary>
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterEt200Sp()
    {
        _siplusFilter = new SiplusFilter();
    }

    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device,
        IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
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
