/*
 * Sets the enabled state of the Siplus rail, classification and temperature grid items from device
 * properties through a chain of early exits. If the Siplus catalog option is off, the rail items
 * are disabled and the temperatures enabled. Otherwise the rail item is enabled, and a rail value
 * of "No" disables the classification and enables the temperatures. Otherwise the classification
 * is enabled, and the temperatures are disabled unless the class is "NotSpecified".
 */
using Cyravex.PropertyGrid;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public sealed class SiplusFilter
{
    /// <summary>
    /// Set only once, from the first non-null device; later calls read properties from this cached
    /// device rather than from the argument.
    /// </summary>
    private Device? _device;

    public void SetSiplusCatalogProperty(Device device, IList<PropertyGridItem> deviceProperties)
    {
        if (device == null!)
        {
            return;
        }

        if (_device == null)
        {
            _device = device;
        }

        // Example: SiplusCatalog "True", SiplusExtremeRail "Yes" and class "OT2" enable the rail
        // and classification items and disable both temperature items.
        if (!CheckSiplusOption(deviceProperties))
        {
            return;
        }

        var extremeRailProperty = GetPropertyGridItem(deviceProperties, "SiplusExtremeRail");
        
        if (extremeRailProperty == null)
        {
            return;
        }

        extremeRailProperty.Enabled = true;

        // A missing grid item or device value stops the chain here, leaving the classification and
        // temperature items as they were.
        if (deviceProperties.FirstOrDefault(property => property.SettingName == "SiplusCatalog") is null)
        {
            return;
        }

        var classificationProperty = deviceProperties.FirstOrDefault(property => property.SettingName == "EN50155EnvironmentalTemperatureClass");
        if (classificationProperty is null)
        {
            return;
        }

        var classificationPropertyName = _device.GetProperty("EN50155EnvironmentalTemperatureClass");
        if (classificationPropertyName is null)
        {
            return;
        }

        var extremeRailPropertyName = _device.GetProperty("SiplusExtremeRail");

        if (extremeRailPropertyName is null)
        {
            return;
        }

        if (!CheckExtremeRail(deviceProperties, extremeRailPropertyName.ToString()!, classificationProperty))
        {
            return;
        }
        
        SetSiplusTemperatureByClassification(deviceProperties, classificationPropertyName.ToString()!);
    }

    private bool CheckSiplusOption(IList<PropertyGridItem> deviceProperties)
    {
        var siplusCatalogProperty = _device!.GetProperty("SiplusCatalog") as string;
        // A missing or non-string value, or "False", counts as the option being off.
        if (siplusCatalogProperty is null or "False")
        {
            DisableExtremeRailProperties(deviceProperties);
            EnableTemperatureProperties(deviceProperties);

            return false;
        }

        return true;
    }

    private static void DisableExtremeRailProperties(IList<PropertyGridItem> deviceProperties)
    {
        var extremeRailClassificationProperty = deviceProperties.FirstOrDefault(property => property.SettingName == "SiplusExtremeRail.Classification");
        if (extremeRailClassificationProperty is not null)
        {
            extremeRailClassificationProperty.Enabled = false;
        }

        var extremeRailProperty = GetPropertyGridItem(deviceProperties, "SiplusExtremeRail");
        if (extremeRailProperty is not null)
        {
            extremeRailProperty.Enabled = false;
        }
    }

    private static bool CheckExtremeRail(IList<PropertyGridItem> deviceProperties, string siplusExtremeRail, PropertyGridItem classificationProperty)
    {
        // On the path from SetSiplusCatalogProperty the rail item was just enabled, so only the
        // value "No" takes this branch there.
        if (!GetPropertyGridItem(deviceProperties, "SiplusExtremeRail").Enabled || siplusExtremeRail == "No")
        {
            classificationProperty.Enabled = false;
            EnableTemperatureProperties(deviceProperties);

            return false;
        }

        classificationProperty.Enabled = true;

        return true;
    }

    /// <summary>
    /// Returns null when no item has that setting name.
    /// </summary>
    private static PropertyGridItem GetPropertyGridItem(IList<PropertyGridItem> deviceProperties, string propertyName)
    {
        return deviceProperties.FirstOrDefault(property => property.SettingName == propertyName);
    }

    private void SetSiplusTemperatureByClassification(IList<PropertyGridItem> deviceProperties, string classificationPropertyName)
    {
        // Only "NotSpecified" leaves the temperatures editable; any other class disables them.
        if (classificationPropertyName is null or "NotSpecified")
        {
            EnableTemperatureProperties(deviceProperties);
        }
        else
        {
            DisableTemperatureProperties(deviceProperties);
        }
    }

    /// <summary>
    /// Each temperature item is toggled on its own, and an absent one is skipped.
    /// </summary>
    private static void DisableTemperatureProperties(IList<PropertyGridItem> allPropertyGridItems)
    {
        var temperatureProperty = allPropertyGridItems.FirstOrDefault(property => property.SettingName == "TemperatureMin");
        if (temperatureProperty is not null)
        {
            temperatureProperty.Enabled = false;
        }

        var temperatureMaxProperty = allPropertyGridItems.FirstOrDefault(property => property.SettingName == "TemperatureMax");
        if (temperatureMaxProperty is not null)
        {
            temperatureMaxProperty.Enabled = false;
        }
    }

    private static void EnableTemperatureProperties(IList<PropertyGridItem> allPropertyGridItems)
    {
        var temperature = allPropertyGridItems.FirstOrDefault(property => property.SettingName == "TemperatureMin");
        if (temperature is not null)
        {
            temperature.Enabled = true;
        }

        var temperatureMax = allPropertyGridItems.FirstOrDefault(property => property.SettingName == "TemperatureMax");
        if (temperatureMax is not null)
        {
            temperatureMax.Enabled = true;
        }
    }
}
