/*
 * Sets TemperatureMin and TemperatureMax of a SIPLUS device from its EN50155 environmental
 * temperature class, but only when an extreme rail is selected. OnDeviceSelected skips devices
 * without a SIPLUS option and devices whose SiplusExtremeRail is empty or "No". Classes OT1 to OT4
 * map to fixed min/max pairs. The device subgraph is replaced only when at least one value
 * actually changed.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Siplus.Helper;

namespace Cyravex.SelectionTool.Business.Rules.Siplus.Auto;

/// <summary>
/// For a given siplus device this rule will change the default temperature if the devices has the respective requirement
/// '-25 (interior) 55 °C', '-40 (interior) 55 °C', '-25 (exterior) 70 °C' or '-40 (exterior) 70 °C'
/// </summary>
public class SiplusRailTypeBaseAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Constructor, set the rule type
    /// </summary>
    public SiplusRailTypeBaseAutoRule()
    {
        RuleType = RuleTypes.Auto;
    }

    /// <summary>
    /// Replaces device with a new subGraph with changed temperature values if respective requirements are present
    /// </summary>
    /// <param name="deviceGraph">the selected siplus device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);
        // Added before any early return, so every device reaching this method records a
        // constraint, even one that is not SIPLUS.
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });

        if (!SiplusRuleHelper.CheckSiplusOption(device))
        {
            return;
        }
        var extremeRail = device.GetProperty("SiplusExtremeRail").ToString();
        var environmentalTemperature = device.GetProperty("EN50155EnvironmentalTemperatureClass").ToString();

        if (string.IsNullOrEmpty(environmentalTemperature) || string.IsNullOrEmpty(extremeRail) || extremeRail == "No")
        {
            return;
        }

        // Any class other than OT1 to OT4 changes nothing and returns false.
        var hasChanged = ChangeSiplusTemperatureByClassification(device, environmentalTemperature);

        if (hasChanged)
        {
            // Skipping the replacement when nothing changed leaves the graph as it is once the
            // temperatures already match.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }
    }

    /// <summary>
    /// Example: OT3 on a device with TemperatureMin "-25" and TemperatureMax "55". Min is left
    /// unchanged and Max is set to "70", so the method returns true.
    /// </summary>
    private static bool ChangeSiplusTemperatureByClassification(Device device, string classificationPropertyName)
    {
        switch (classificationPropertyName)
        {
            case "OT1":
            {
                // Both calls run before the || is evaluated, so neither property update is skipped
                // when the other one changed.
                var hasChangedTempMin = TrySetNewPropertyValue(device, "TemperatureMin", "-25");
                var hasChangedTempMax = TrySetNewPropertyValue(device, "TemperatureMax", "55");
                return hasChangedTempMin || hasChangedTempMax;
            }
            case "OT2":
            {
                var hasChangedTempMin = TrySetNewPropertyValue(device, "TemperatureMin", "-40");
                var hasChangedTempMax = TrySetNewPropertyValue(device, "TemperatureMax", "55");
                return hasChangedTempMin || hasChangedTempMax;
            }
            case "OT3":
            {
                var hasChangedTempMin = TrySetNewPropertyValue(device, "TemperatureMin", "-25");
                var hasChangedTempMax = TrySetNewPropertyValue(device, "TemperatureMax", "70");
                return hasChangedTempMin || hasChangedTempMax;
            }
            case "OT4":
            {
                var hasChangedTempMin = TrySetNewPropertyValue(device, "TemperatureMin", "-40");
                var hasChangedTempMax = TrySetNewPropertyValue(device, "TemperatureMax", "70");
                return hasChangedTempMin || hasChangedTempMax;
            }
        }

        return false;
    }

    private static bool TrySetNewPropertyValue(Device device, string propertyId, string propertyValue)
    {
        // The comparison uses the string form of the stored value, so "-25" equal to the current
        // value counts as unchanged and nothing is written.
        if (device.GetProperty(propertyId).ToString() == propertyValue)
        {
            return false;
        }

        device.SetProperty(propertyId, propertyValue, true);
        return true;
    }
}
