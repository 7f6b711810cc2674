/*
 * Builds the safety section of the property grid by replacing each multi header item with a plain
 * header item. It then enables or disables items and filters them based on device properties.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;

public class SafetyProperties : BaseProperties
{
    public SafetyProperties(Device device, ICpuAssistantPropertyServiceWrapper core) : base("Safety", device, core)
    {
    }

    public override IEnumerable<IPropertyItem> GetProperties()
    {
        var allProperties = base.GetProperties().ToList();

        RemoveMultiHeaderDescription(allProperties);
        return SetVisibilitySafetyProperties(allProperties);
    }
    
    private void RemoveMultiHeaderDescription(IList<IPropertyItem> properties)
    {
        var multiHeaderProperties = properties.Where(prop => "MultiHeader" == prop.PropertyInternal.ValueType).ToList();

        // The loop walks a snapshot made with ToList because items are removed from and inserted
        // into the list being changed; each replacement goes back at the old item's index, so the
        // order is kept.
        foreach (var multiHeaderProp in multiHeaderProperties)
        {
            var index = properties.IndexOf(multiHeaderProp);
            multiHeaderProp.PropertyInternal.KeyValueContainer.RemoveProperty("Description");
            
            // The new header is built after Description was removed from the container, and the
            // key is added back afterwards with a null value.
            var newProp = new PropertyItemViewModel(Core, new PropertyGridHeader(multiHeaderProp.PropertyInternal.KeyValueContainer));
            properties.Remove(multiHeaderProp);
            properties.Insert(index, newProp);

            newProp.PropertyInternal.KeyValueContainer.AddProperty("Description", null);
        }
    }
    
    private IEnumerable<IPropertyItem> SetVisibilitySafetyProperties(IEnumerable<IPropertyItem> properties)
    {
        var propertyGridItems = properties.ToList();
        // The safe kinematics runtime item is enabled only when the device's SimaticSafeKinematics
        // property is not reported falsy.
        if (Device.GetProperty("SimaticSafeKinematics").IsFalsy())
        {
            Disable(propertyGridItems, "AdditionalRuntimeSafeKinematics");
        }
        else
        {
            Enable(propertyGridItems, "AdditionalRuntimeSafeKinematics");
        }

        // In the I/O configuration model the two runtime items are left out of the result; a
        // missing CalculationModel property compares as null, so all items are kept.
        if (Device.GetProperty("CalculationModel")?.ToString() == "CalculationModel.IOConfiguration")
        {
            return propertyGridItems.Where(prop => prop.PropertyInternal.SettingName is not ("SafetyRuntime" or "DeterminingRuntimeFRuntimeGroup"));
        }

        return propertyGridItems;
    }
}
