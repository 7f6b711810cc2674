/*
 * Runs the base property filter and, when built for the web application, disables every grid item
 * except equipment unit, location and label; otherwise the list passes unchanged.
 */
using Cyravex.PropertyGrid;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

internal class DevicePropertyFilterSinumerik : DevicePropertyFilterBase
{
    private readonly bool _aspNetApplication;

    public DevicePropertyFilterSinumerik(bool aspNetApplication)
    {
        _aspNetApplication = aspNetApplication;
    }

    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        var allPropertyGridItems = base.GetFilteredPropertyItems(deviceFamily, device, productService, equipmentIdentifierService);

        if (allPropertyGridItems is null)
        {
            return null;
        }

        // Items are only ever disabled here, never re-enabled, so an item the base filter disabled
        // stays disabled.
        foreach (var item in allPropertyGridItems)
        {
            if (!IsAllowed(item))
            {
                item.Enabled = false;
            }
        }

        return allPropertyGridItems;
    }

    private bool IsAllowed(PropertyGridItem propertyGridItem)
    {
        if (!_aspNetApplication)
        {
            return true;
        }

        // Exact setting-name matches only.
        return propertyGridItem.SettingName is "EquipmentUnit" or "EquipmentLocation" or "EquipmentLabel";
    }
}
