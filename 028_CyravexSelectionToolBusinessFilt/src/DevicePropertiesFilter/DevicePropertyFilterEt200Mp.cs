/*
 * Adds a SiplusFilter pass and rules for the ActiveBackplaneBusSlots item to the base filtering.
 * The slot choices are computed after the SiplusFilter pass has run on the list, and they read the
 * SiplusCatalog item from it. Enabled is set before filtering because a disabled slot item keeps
 * all options.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

internal class DevicePropertyFilterEt200Mp : DevicePropertyFilterBase
{
    private readonly IFeatureService _featureService;
    private readonly SiplusFilter _siplusFilter;

    private const string ActiveBackplaeBusSlots4 = "ActiveBackplaneBusSlots.4";
    private const string ActiveBackplaeBusSlots8 = "ActiveBackplaneBusSlots.8";
    private const string ActiveBackplaeBusSlots12 = "ActiveBackplaneBusSlots.12";

    public DevicePropertyFilterEt200Mp(IFeatureService featureService)
    {
        _featureService = featureService;
        _siplusFilter = new SiplusFilter();
    }

    /// <summary>
    /// Yields a fresh sequence on each read, offering 4, 8 and 12 slots, each paired with one of
    /// the constants above.
    /// </summary>
    private static IEnumerable<PossibleValueItem> ActiveBackplaneBusSlots
    {
        get
        {
            yield return new PossibleValueItem(ActiveBackplaeBusSlots4, "4");
            yield return new PossibleValueItem(ActiveBackplaeBusSlots8, "8");
            yield return new PossibleValueItem(ActiveBackplaeBusSlots12, "12");
        }
    }

    private static PropertyGridItemMultiValue? GetComboBox(IEnumerable<PropertyGridItem> deviceProperties, string settingName) =>
        deviceProperties.FirstOrDefault(d => d.SettingName == settingName) as PropertyGridItemMultiValue;

    /// <summary>
    /// Keeps every entry unless all of these hold: both items exist, the slot item is enabled, the
    /// slot item is a PropertyGridComboBoxItem, and the SiplusCatalog current value is truthy. In
    /// that case only the entry whose Value is "8" is dropped, leaving 4 and 12.
    /// </summary>
    private static bool IsPossibleValueForActiveBackplaneWithSiplusExtreme(PossibleValueItem valueItem, IList<PropertyGridItem> deviceProperties)
    {
        var activeBackplaneBusSlots = deviceProperties.FirstOrDefault(x => x.SettingName == "ActiveBackplaneBusSlots");
        var siplusCatalog = deviceProperties.FirstOrDefault(x => x.SettingName == "SiplusCatalog");

        if (activeBackplaneBusSlots == null || siplusCatalog == null || !activeBackplaneBusSlots.Enabled || !siplusCatalog.CurrentValue.IsTruthy() || !(activeBackplaneBusSlots is PropertyGridComboBoxItem))
            return true;

        if (valueItem.Value.Equals("8"))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Leaves the item untouched if the slot setting is missing or is not a multi-value item.
    /// Otherwise it replaces the item's possible values with the filtered list.
    /// </summary>
    private static void SetActiveBackplaneBusSlotsValues(IList<PropertyGridItem> deviceProperties)
    {
        var comboBox = GetComboBox(deviceProperties, "ActiveBackplaneBusSlots");
        if (comboBox is null)
        {
            return;
        }

        var possibleValues = ActiveBackplaneBusSlots
            .Where(x => IsPossibleValueForActiveBackplaneWithSiplusExtreme(x, deviceProperties)).ToList();

        comboBox.PossibleValues = possibleValues;
    }

    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        var deviceProperties = base.GetFilteredPropertyItems(deviceFamily, device, productService, equipmentIdentifierService);
        if (deviceProperties == null)
        {
            return null;
        }

        _siplusFilter.SetSiplusCatalogProperty(device, deviceProperties);

        // Returns early when neither backplane setting is present. If only ActiveBackplaneBus
        // exists, the null check below skips the slot logic.
        var backplaneProp = deviceProperties.Where(x => x.SettingName.Equals("ActiveBackplaneBus") || x.SettingName.Equals("ActiveBackplaneBusSlots")).ToList();
        if (!backplaneProp.Any())
            return deviceProperties;

        var activeBackplaneBusSlots = deviceProperties.FirstOrDefault(x => x.SettingName == "ActiveBackplaneBusSlots");

        if (activeBackplaneBusSlots != null)
        {
            // The slot item is enabled unless the device's ActiveBackplaneBus property is a string
            // equal to bool.FalseString ("False", exact case). For example, "false" in lowercase,
            // a missing value or a non-string value all leave it enabled.
            activeBackplaneBusSlots.Enabled = device.GetProperty("ActiveBackplaneBus") as string != bool.FalseString;
            SetActiveBackplaneBusSlotsValues(deviceProperties);
        }

        return deviceProperties;
    }
}
