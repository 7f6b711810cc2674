/*
 * Compares a device's calculated module width with the limit in its MaxDeviceWidth attribute, read
 * as whole millimeters. When the width is larger, the rule records a violation carrying the excess
 * in millimeters and the limit in meters. A device without that attribute is not checked.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using System;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxLengthExceededRule : BaseDeviceRuleEt200Pro
{
    public MaxLengthExceededRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        object? deviceWidth = device["MaxDeviceWidth"];
        if (null == deviceWidth)
        {
            return;
        }

        // Convert.ToInt32 turns the attribute into a millimeter count; a value that cannot be
        // converted throws instead of skipping the check.
        Shared.Units.ValueWithUnit maxDeviceWidth = Convert.ToInt32(deviceWidth).As(Unit.MilliMeter);
        if (maxDeviceWidth.IsNull)
        {
            return;
        }

        ValueWithUnit currentDeviceWidth =
            CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);

        if (currentDeviceWidth > maxDeviceWidth / 1.0.As(Unit.Number))
        {
            // Example: MaxDeviceWidth 1000 and a width of 1050 mm give 50 mm of excess and a 1 m
            // limit.
            RuleConstraintViolation ruleConstraintViolation = new()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    (currentDeviceWidth - maxDeviceWidth).AsUnit(Unit.MilliMeter),
                    maxDeviceWidth.AsUnit(Unit.Meter)
                }
            };
            ConstraintViolations.Add(ruleConstraintViolation);
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
