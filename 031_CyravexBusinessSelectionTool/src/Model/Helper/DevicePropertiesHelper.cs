/*
 * Fills in default property values on a device from the property grid items that the product
 * service defines for the device's type. SetDefaultDeviceProperties looks up the device family,
 * builds a DeviceType, and fetches either the standard item set or, when a context string is
 * given, the XML item set for that context. Each item whose setting is not yet on the device is
 * passed to SetDefaultValue, which writes the item's DefaultValue. The helpers below
 * SetDefaultValue move a numeric combo-box value onto the nearest listed value.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.PropertyGrid;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
  public static class DevicePropertiesHelper
  {
    public static void SetDefaultDeviceProperties (IProductService productService, Device device,
      string alternativePropertiesContext = null)
    {
      foreach (var propertyGridItem in GetDeviceProperties (device, alternativePropertiesContext, productService))
      {
        // Only unset settings are touched, so values already on the device are kept.
        if (device.GetProperty (propertyGridItem.SettingName) == null)
          SetDefaultValue (propertyGridItem, device);
      }
    }

    private static void SetDefaultValue (PropertyGridItem propertyGridItem, Device device)
    {
      // Items without a setting name have no property to write and are skipped.
      if (string.IsNullOrEmpty (propertyGridItem.SettingName))
        return;

      var property = device.GetProperty (propertyGridItem.SettingName);
      if (property != null)
      {
        var comboBoxItem = propertyGridItem as PropertyGridComboBoxItem;
        if (comboBoxItem != null)
          SetNumericComboBoxValue (device, comboBoxItem, property);
      }

      // An empty or null DefaultValue leaves the setting unset.
      if (property == null && !string.IsNullOrEmpty (propertyGridItem.DefaultValue))
        device.SetProperty (propertyGridItem.SettingName, propertyGridItem.DefaultValue, true);
    }

    /// <summary>
    /// Leaves the value unchanged if it is not an integer string or already matches a listed value.
    /// Otherwise it moves the value toward zero's far side: down for negatives, up for zero and
    /// above.
    /// </summary>
    private static void SetNumericComboBoxValue (Device device, PropertyGridComboBoxItem comboBoxItem, object property)
    {
      var possibleValues = comboBoxItem.PossibleValues.ToList();
      int currentValue;

      if (!int.TryParse (property as string, out currentValue) ||
          possibleValues.Any (p => p.Value == property))
        return;
      if (currentValue < 0)
        TrySetClosestValueBelow (currentValue, possibleValues, device, comboBoxItem);
      else
        TrySetClosestValueAbove (currentValue, possibleValues, device, comboBoxItem);
    }

    private static void TrySetClosestValueAbove (int currentValue, System.Collections.Generic.List<PossibleValueItem> possibleValues,
      Device device, PropertyGridComboBoxItem comboBoxItem)
    {
      // The smallest listed value at or above the current one is chosen. For example, with values
      // 5, 10 and 20, a current value of 7 becomes 10. Every listed value must convert to int, or
      // Convert.ToInt32 throws.
      var pVAbove =
        possibleValues.Where (pV => System.Convert.ToInt32 (pV.Value) >= currentValue).OrderBy (
          pV => System.Convert.ToInt32 (pV.Value)).FirstOrDefault();
      // If nothing is at or above the current value, the device keeps its value.
      if (pVAbove == null)
        return;

      // A match with an empty Key is replaced by the list's last entry.
      if (!pVAbove.Key.Any())
        pVAbove = possibleValues.Last();

      device.SetProperty (comboBoxItem.SettingName, pVAbove.Value, true);
    }

    private static void TrySetClosestValueBelow (int currentValue, System.Collections.Generic.List<PossibleValueItem> possibleValues,
      Device device, PropertyGridComboBoxItem comboBoxItem)
    {
      // This is the mirror of the upward search. With values -5, -1 and 0, a current value of -3
      // becomes -5.
      var pVBelow =
        possibleValues.Where (pV => System.Convert.ToInt32 (pV.Value) <= currentValue).OrderByDescending (
          pV => System.Convert.ToInt32 (pV.Value)).FirstOrDefault();
      if (pVBelow == null)
        return;

      // A match with an empty Key is replaced by the list's first entry.
      if (!pVBelow.Key.Any())
        pVBelow = possibleValues.First();

      device.SetProperty (comboBoxItem.SettingName, pVBelow.Value, true);
    }

    private static System.Collections.Generic.IEnumerable<PropertyGridItem> GetDeviceProperties (Device forDevice, string withAlternativeContext,
      IProductService productService)
    {
      var familyOfDevice = productService.GetDeviceFamily (forDevice.DeviceTypeId);
      var deviceType = new DeviceType (forDevice.DeviceTypeId, familyOfDevice);
      return GetDeviceProperties (productService, familyOfDevice, deviceType, withAlternativeContext);
    }

    /// <summary>
    /// A null or empty context selects the standard item set, and any other string selects the XML
    /// item set for that context.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<PropertyGridItem> GetDeviceProperties (IProductService productService,
      DeviceFamily deviceFamily, DeviceType deviceType, string propertiesContext)
    {
      return string.IsNullOrEmpty (propertiesContext)
        ? productService.GetDeviceProperties (deviceFamily, deviceType)
        : productService.GetXmlProperties (deviceFamily, deviceType, propertiesContext);
    }
  }
}
