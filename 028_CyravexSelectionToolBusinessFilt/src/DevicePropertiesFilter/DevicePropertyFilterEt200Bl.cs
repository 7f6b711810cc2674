/*
 * Narrows the TemperatureMax choices by the device's installation position after the base list is
 * built. The fixed temperature options are filtered so that the entry marked
 * IsInHorizontalPosition is kept only for horizontal devices. The result replaces the combo box's
 * possible values.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterEt200Bl : DevicePropertyFilterBase
{
    private const string IsInHorizontalPosition = "IsInHorizontalPosition";

    public override IList<PropertyGridItem>? GetFilteredPropertyItems(DeviceFamily deviceFamily, Device device, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        var deviceProperties = base.GetFilteredPropertyItems(deviceFamily, device, productService, equipmentIdentifierService);
        if (deviceProperties == null) {
            return null;
        }

        SetEnvironmentValues(deviceProperties, device);

        return deviceProperties;
    }
    
    /// <summary>
    /// Yields a fresh sequence on each read. Only the 60 entry carries a condition, so a device
    /// that is not horizontal gets 40, 45, 50 and 55.
    /// </summary>
    private static IEnumerable<ConditionalPossibleValueItem> TemperatureMaxValues
    {
        get
        {
            yield return new ConditionalPossibleValueItem("TemperatureMax.40", "40");
            yield return new ConditionalPossibleValueItem("TemperatureMax.45", "45");
            yield return new ConditionalPossibleValueItem("TemperatureMax.50", "50");
            yield return new ConditionalPossibleValueItem("TemperatureMax.55", "55");
            yield return new ConditionalPossibleValueItem("TemperatureMax.60", "60") {Condition = IsInHorizontalPosition};
        }
    }
    
    private static PropertyGridItemMultiValue? GetComboBox(IEnumerable<PropertyGridItem> deviceProperties, string settingName) =>
        deviceProperties.FirstOrDefault(d => d.SettingName == settingName) as PropertyGridItemMultiValue;
    
    private static void SetEnvironmentValues(IList<PropertyGridItem> deviceProperties, Device device)
    {
        SetValuesForMultiValueItem(deviceProperties, TemperatureMaxValues.Where(item => IsPossibleValueForInstallationPositionHorizontal(item, device)), "TemperatureMax");
    }
    
    /// <summary>
    /// A missing value counts as not horizontal; the match is exact and case sensitive.
    /// </summary>
    private static bool IsHorizontalInstallationPosition(Device device) =>
        device.GetProperty("InstallationPosition")?.ToString() == "horizontal";
    
    /// <summary>
    /// A horizontal device accepts every entry. Otherwise an entry passes only if its condition
    /// differs from IsInHorizontalPosition, so entries with no condition always pass.
    /// </summary>
    private static bool IsPossibleValueForInstallationPositionHorizontal(ConditionalPossibleValueItem valueItem, Device device)
    {
        if (IsHorizontalInstallationPosition(device))
        {
            return true;
        }

        return valueItem?.Condition != IsInHorizontalPosition;
    }
    
    /// <summary>
    /// Does nothing if the setting is missing or is not a PropertyGridItemMultiValue. ToList
    /// evaluates the filtered sequence once, so the combo box holds a fixed list rather than the
    /// deferred query.
    /// </summary>
    private static void SetValuesForMultiValueItem(IList<PropertyGridItem> deviceProperties, IEnumerable<PossibleValueItem> possibleValues, string devicePropertyKey)
    {
        var comboBox = GetComboBox(deviceProperties, devicePropertyKey);
        if (comboBox == null)
        {
            return;
        }

        var l = possibleValues.ToList();
        comboBox.PossibleValues = l;
    }    
}
