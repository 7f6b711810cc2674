/*
 * Raises an error when the calculated module width of an S7_400 device exceeds the device's
 * MaxDeviceWidth attribute. It records both widths and retracts the device and graph from
 * FactLocator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System;
using System.Globalization;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class WidthExceededRule : BaseDeviceRuleS7400
{
    public WidthExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // The width is calculated before the limit is read, so the calculation runs even when no
        // limit is set.
        double widthDouble = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).AsDouble();
        string mdw = device["MaxDeviceWidth"] as string;

        if (string.IsNullOrEmpty(mdw))
        {
            return;
        }

        // The limit is parsed with the invariant culture, so "482.5" reads as 482.5 under any
        // system locale. A limit of 0 or less turns the comparison off.
        double deviceWidth = Convert.ToDouble(mdw, CultureInfo.InvariantCulture);

        if (deviceWidth > 0 && widthDouble > deviceWidth)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { deviceWidth, widthDouble }
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
