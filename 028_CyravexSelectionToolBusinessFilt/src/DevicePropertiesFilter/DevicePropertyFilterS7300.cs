/*
 * Gets the base property grid, returns a null result as is, and otherwise lets the shared Siplus
 * rules set the enabled state of the rail, classification and temperature items before returning
 * the same list.
 */
using Cyravex.PropertyGrid;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterS7300 : DevicePropertyFilterBase
{
    private readonly SiplusFilter _siplusFilter;

    public DevicePropertyFilterS7300()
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

        _siplusFilter.SetSiplusCatalogProperty(device, allPropertyGridItems);

        return allPropertyGridItems;
    }
}
