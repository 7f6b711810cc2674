/*
 * Narrows and toggles the property grid of an S7-1500 device after the base filter has built it.
 * Fixed value lists for temperature and rail options are filtered by condition tags against the
 * device's high availability and installation position, then written into the matching combo
 * boxes. After that, the shared Siplus rules toggle the rail, classification and temperature
 * items. Finally, the backplane slot item is enabled from the ActiveBackplaneBus setting and given
 * its two values. Items whose setting name is absent from the grid are skipped at every step.
 */
using Cyravex.ComponentModel;
using Cyravex.PropertyGrid;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterS71500 : DevicePropertyFilterBase
{
    #region Globals

    /// <summary>
    /// One instance per filter, so the device it caches on its first call stays for this filter's
    /// lifetime.
    /// </summary>
    private readonly SiplusFilter _siplusFilter;

    /// <summary>
    /// Condition tag for values hidden whenever the device has high availability and redundancy.
    /// </summary>
    private const string IsNotAllowedForHighlyAvailableAndRedundantDevices = "NotForHF";

    /// <summary>
    /// Condition tag for values hidden only when the device is both highly available and mounted
    /// vertically.
    /// </summary>
    private const string IsNotAllowedForInstallationPositionVerticalWhenHa = "NotForIPVWhenHA";
    private const string ActiveBackplaeBusSlots4 = "ActiveBackplaneBusSlots.4";
    private const string ActiveBackplaeBusSlots8 = "ActiveBackplaneBusSlots.8";

    public DevicePropertyFilterS71500()
    {
        _siplusFilter = new SiplusFilter();
    }

    /// <summary>
    /// Every class except NotSpecified carries the HA tag, so an HA device sees only NotSpecified.
    /// </summary>
    private static IEnumerable<ConditionalPossibleValueItem> SiplusExtremeRailT1X1Values
    {
        get
        {
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.Classification.NotSpecified", "NotSpecified");
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.Classification.OT1", "OT1") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.Classification.OT2", "OT2") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.Classification.OT3", "OT3") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.Classification.OT4", "OT4") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
        }
    }

    private static IEnumerable<ConditionalPossibleValueItem> SiplusExtremeRailValues
    {
        get
        {
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.No", "No");
            yield return new ConditionalPossibleValueItem("SiplusExtremeRail.Yes", "Yes") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
        }
    }

    /// <summary>
    /// Example: an HA device mounted vertically keeps only 40, because 45 to 60 carry the vertical
    /// tag and 70 carries the HA tag; an HA device not mounted vertically keeps 40 to 60; any other
    /// device keeps all six.
    /// </summary>
    private static IEnumerable<ConditionalPossibleValueItem> TemperatureMaxValues
    {
        get
        {
            yield return new ConditionalPossibleValueItem("TemperatureMax.40", "40");
            yield return new ConditionalPossibleValueItem("TemperatureMax.45", "45") { Condition = IsNotAllowedForInstallationPositionVerticalWhenHa };
            yield return new ConditionalPossibleValueItem("TemperatureMax.50", "50") { Condition = IsNotAllowedForInstallationPositionVerticalWhenHa };
            yield return new ConditionalPossibleValueItem("TemperatureMax.55", "55") { Condition = IsNotAllowedForInstallationPositionVerticalWhenHa };
            yield return new ConditionalPossibleValueItem("TemperatureMax.60", "60") { Condition = IsNotAllowedForInstallationPositionVerticalWhenHa };
            yield return new ConditionalPossibleValueItem("TemperatureMax.70", "70") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
        }
    }

    /// <summary>
    /// Only 0 is untagged, so an HA device is limited to a minimum of 0.
    /// </summary>
    private static IEnumerable<ConditionalPossibleValueItem> TemperatureMinValues
    {
        get
        {
            yield return new ConditionalPossibleValueItem("TemperatureMin.0", "0");
            yield return new ConditionalPossibleValueItem("TemperatureMin.-10", "-10") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("TemperatureMin.-15", "-15") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("TemperatureMin.-20", "-20") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("TemperatureMin.-25", "-25") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("TemperatureMin.-30", "-30") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
            yield return new ConditionalPossibleValueItem("TemperatureMin.-40", "-40") { Condition = IsNotAllowedForHighlyAvailableAndRedundantDevices };
        }
    }

    /// <summary>
    /// Plain values without conditions, applied whenever the slots combo box exists.
    /// </summary>
    private static IEnumerable<PossibleValueItem> ActiveBackplaneBusSlots
    {
        get
        {
            yield return new PossibleValueItem(ActiveBackplaeBusSlots4, "4");
            yield return new PossibleValueItem(ActiveBackplaeBusSlots8, "8");
        }
    }

    /// <summary>
    /// Leaves the grid unchanged when no multi-value item with that setting name exists.
    /// </summary>
    private static void SetActiveBackplaneBusSlotsValues(IList<PropertyGridItem> deviceProperties)
    {
        var comboBox = GetComboBox(deviceProperties, "ActiveBackplaneBusSlots");
        if (comboBox is null)
        {
            return;
        }

        comboBox.PossibleValues = ActiveBackplaneBusSlots.ToList();
    }

    /// <summary>
    /// Returns null both when the setting is absent and when the first match is not a multi-value
    /// item.
    /// </summary>
    private static PropertyGridItemMultiValue? GetComboBox(IEnumerable<PropertyGridItem> deviceProperties, string settingName)
    {
        return deviceProperties.FirstOrDefault(d => d.SettingName == settingName) as PropertyGridItemMultiValue;
    }

    private static PropertyGridRadioButtonItem? GetRadioButton(IEnumerable<PropertyGridItem> deviceProperties, string settingName)
    {
        return deviceProperties.FirstOrDefault(d => d.SettingName == settingName) as PropertyGridRadioButtonItem;
    }
    #endregion





    /// <summary>
    /// Order matters: the value lists are narrowed first, then the Siplus rules set enabled states,
    /// then the backplane item is handled; a null base result is passed through untouched.
    /// </summary>
    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        var allPropertyGridItems = base.GetFilteredPropertyItems(deviceFamily, device, productService, equipmentIdentifierService);

        if (allPropertyGridItems is null)
        {
            return null;
        }
 
        SetEnvironmentValues(allPropertyGridItems, device);

        _siplusFilter.SetSiplusCatalogProperty(device, allPropertyGridItems);

        // Skips the backplane handling when neither backplane setting is in the grid.
        if (!allPropertyGridItems.Where(x => x.SettingName.Equals("ActiveBackplaneBus") || x.SettingName.Equals("ActiveBackplaneBusSlots")).ToList().Any())
        {
            return allPropertyGridItems;
        }

        var activeBackplaneBusSlots = allPropertyGridItems.FirstOrDefault(x => x.SettingName == "ActiveBackplaneBusSlots");
        
        if (activeBackplaneBusSlots != null)
        {
            // Enabled unless the device's ActiveBackplaneBus value is exactly the string "False";
            // a missing or non-string value leaves it enabled.
            activeBackplaneBusSlots.Enabled = device.GetProperty("ActiveBackplaneBus") as string != bool.FalseString;
            SetActiveBackplaneBusSlotsValues(allPropertyGridItems);
        }

        return allPropertyGridItems;
    }

    private static bool HasHighAvailabilityAndRedundancy(Device device)
    {
        return device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
    }

    /// <summary>
    /// Every value passes for a device without high availability; for an HA device, a null item or
    /// one without the HA tag passes.
    /// </summary>
    private bool IsPossibleValueForHighlyAvailableAndRedundantDevice(ConditionalPossibleValueItem? valueItem, Device device)
    {
        if (!HasHighAvailabilityAndRedundancy(device))
        {
            return true;
        }

        return valueItem?.Condition != IsNotAllowedForHighlyAvailableAndRedundantDevices;
    }

    private static bool IsVerticalInstallationPosition(Device device)
    {
        return device.GetProperty("InstallationPosition")?.ToString() == "vertical";
    }

    /// <summary>
    /// Rejects only when the device is HA, is vertical, and the item carries the vertical tag;
    /// items with other tags are left to the HA check.
    /// </summary>
    private static bool IsPossibleValueForInstallationPostionVertical(ConditionalPossibleValueItem valueItem, Device device)
    {
        if (!HasHighAvailabilityAndRedundancy(device) || !IsVerticalInstallationPosition(device))
        {
            return true;
        }

        return valueItem?.Condition != IsNotAllowedForInstallationPositionVerticalWhenHa;
    }

    /// <summary>
    /// Every list gets the HA check, TemperatureMax also gets the vertical check, and the
    /// classification values go to the EN50155EnvironmentalTemperatureClass item.
    /// </summary>
    private void SetEnvironmentValues(IList<PropertyGridItem> deviceProperties, Device device)
    {
        SetValuesForMultiValueItem(deviceProperties, TemperatureMinValues.Where(item => IsPossibleValueForHighlyAvailableAndRedundantDevice(item, device)), "TemperatureMin");
        SetValuesForMultiValueItem(deviceProperties, TemperatureMaxValues.Where(item => IsPossibleValueForHighlyAvailableAndRedundantDevice(item, device) && IsPossibleValueForInstallationPostionVertical(item, device)), "TemperatureMax");
        SetValuesForMultiValueItem(deviceProperties, SiplusExtremeRailValues.Where(item => IsPossibleValueForHighlyAvailableAndRedundantDevice(item, device)), "SiplusExtremeRail");
        SetValuesForMultiValueItem(deviceProperties, SiplusExtremeRailT1X1Values.Where(item => IsPossibleValueForHighlyAvailableAndRedundantDevice(item, device)), "EN50155EnvironmentalTemperatureClass");
    }

    private void SetValuesForMultiValueItem(IList<PropertyGridItem> deviceProperties, IEnumerable<PossibleValueItem> possibleValues, string devicePropertyKey)
    {
        var envTemperatureItem = GetComboBox(deviceProperties, devicePropertyKey);
        if (envTemperatureItem is null)
        {
            return;
        }

        // Materialized because the Where filters capture the device and would otherwise be
        // re-evaluated on each enumeration, possibly against changed properties.
        var restrictedValues = possibleValues.ToList();
        envTemperatureItem.PossibleValues = restrictedValues;
    }
}
