/*
 * Moves DC-UPS power-failure-bridging properties between a Device and the user-selection graph.
 * StoreDcUpsProperties copies each mapped device property into its graph option as text, then
 * writes the configuration type, buffer time and recharge time as integer strings.
 * RestoreDcUpsProperties writes options that hold values back onto the device, and
 * GetStoredProperties reads the same options into a dictionary keyed by device property name.
 * Storing uses GetSelectionPropertyMappings, while restoring and reading use
 * GetPropertyMappingsAll; in each mapping Item1 is the device property name and Item2 the option
 * name. Options missing from the graph are skipped in every direction.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;

internal static class UpsPropertyStorageHelper
{
    public static void StoreDcUpsProperties(Device fromDevice, IGraph toModel, ConfigurationType configurationType, ValueWithUnit bufferTime, ValueWithUnit rechargeTime)
    {
        foreach (var property in StructureNames.PowerFailureBridging.Properties.GetSelectionPropertyMappings())
        {
            StorePropertyFromDevice(fromDevice, property.Item1, property.Item2, toModel);
        }

        // The enum is stored as its numeric value, so the option holds digits such as "2" rather
        // than the member name.
        StorePropertyValue((int)configurationType, "PowerFailureBridging.Properties.ConfigurationType", toModel);
        // Both times are reduced to whole numbers through AsInt and stored as integer text.
        StorePropertyValue(bufferTime.AsInt(), "PowerFailureBridging.Properties.ConfiguredBufferTime", toModel);
        StorePropertyValue(rechargeTime.AsInt(), "PowerFailureBridging.Properties.ConfiguredRechargeTime", toModel);
    }

    private static void StorePropertyValue(int value, string structureOptionName, IGraph model)
    {
        var option = StructureHelper.GetDcUpsDeviceProperty(model, structureOptionName);
        if (option == null)
        {
            return;
        }

        option.Value = value.ToString();
    }

    private static void StorePropertyFromDevice(Device device, string devicePropertyName, string structureOptionName, IGraph model)
    {
        var option = StructureHelper.GetDcUpsDeviceProperty(model, structureOptionName);
        if (option == null)
        {
            return;
        }

        var property = device.GetProperty(devicePropertyName);
        // A missing device property clears the option, so no value from an earlier store survives.
        if (property == null)
        {
            option.ClearValue();
        }
        else
        {
            option.Value = property.ToString();
        }
    }

    public static void RestoreDcUpsProperties(Device toDevice, IGraph fromModel)
    {
        foreach (var property in StructureNames.PowerFailureBridging.Properties.GetPropertyMappingsAll())
        {
            RestoreProperty(toDevice, property.Item1, property.Item2, fromModel);
        }
    }

    private static void RestoreProperty(Device device, string devicePropertyName, string optionName, IGraph model)
    {
        var option = StructureHelper.GetDcUpsDeviceProperty(model, optionName);
        if (option == null || !option.HasValue)
        {
            return;
        }

        // Only options that hold a value are written back; a cleared option leaves the device
        // property as it was.
        device.SetProperty(devicePropertyName, option.Value, true);
    }

    public static IDictionary<string, string> GetStoredProperties(IGraph fromModel)
    {
        // ToDictionary throws if two mappings share a device property name. Options that are
        // missing or hold no value map to null.
        return StructureNames.PowerFailureBridging.Properties.GetPropertyMappingsAll()
            .ToDictionary(property => property.Item1, property => StoredPropertyValue(property.Item2, fromModel));
    }

    private static string StoredPropertyValue(string property, IGraph fromModel)
    {
        var option = StructureHelper.GetDcUpsDeviceProperty(fromModel, property);
        if (option == null || !option.HasValue)
        {
            return null;
        }

        return option.Value;
    }
}
