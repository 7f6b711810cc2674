using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

/// <summary>The device property grid items of a device family, with the choices its rules allow.</summary>
public interface IDevicePropertyFilter
{
    IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService);
}

/// <summary>The device property filter of a device type.</summary>
public interface IDevicePropertyFilterFactory
{
    IDevicePropertyFilter GetDevicePropertyFilter(string deviceTypeId);
}
