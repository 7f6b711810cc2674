/*
 * Builds the property grid items for one device and fills in its equipment-identifier fields; the
 * overriding filters call this method first and then adjust what it returns. The items come from
 * the product service and are changed in place, and the same list is returned without being copied
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterBase : IDevicePropertyFilter
{
    public virtual IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device,
        IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        // A null list means there is nothing to filter, and null is passed on unchanged to callers
        // and subclasses.
        var deviceProperties = productService.GetDevicePropertiesWithCurrentValues(deviceFamily, device);
        if (deviceProperties == null)
        {
            return null;
        }
        //equipment unit
        if (deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "EquipmentUnit") is PropertyGridComboBoxItem equipmentUnitComboBox)
        {
            // The combo box's own default value goes first, followed by one entry per unit tag
            // built from its Identifier and Guid. The previous PossibleValues are replaced, not
            // merged. Only the first EquipmentUnit item is touched, and only if it is a combo box.
            var possibleValues = new List<PossibleValueItem>();
            possibleValues.Add(new PossibleValueItem(equipmentUnitComboBox.DefaultValue, equipmentUnitComboBox.DefaultValue));
            possibleValues.AddRange(equipmentIdentifierService.UnitTags().Select(t => new PossibleValueItem(t.Identifier, t.Guid)));
            equipmentUnitComboBox.PossibleValues = possibleValues;
        }

        //equipment location
        if (deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "EquipmentLocation") is PropertyGridComboBoxItem equipmentLocationComboBox)
        {
            var possibleValues = new List<PossibleValueItem>();
            possibleValues.Add(new PossibleValueItem(equipmentLocationComboBox.DefaultValue, equipmentLocationComboBox.DefaultValue));
            possibleValues.AddRange(equipmentIdentifierService.LocationTags().Select(t => new PossibleValueItem(t.Identifier, t.Guid)));
            equipmentLocationComboBox.PossibleValues = possibleValues;
        }

        // Any item type qualifies here, not only combo boxes, and its default becomes the device's
        // tag.
        if (deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "EquipmentLabel") is PropertyGridItem equipmentLabelItem)
        {
            equipmentLabelItem.DefaultValue = equipmentIdentifierService.GetTagFor(device);
        }
        
        return deviceProperties;
    }
}
