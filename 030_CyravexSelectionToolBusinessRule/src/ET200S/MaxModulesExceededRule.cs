/*
 * Compares the calculated current and maximum module counts of an ET200_S device. When the current
 * count is above the maximum, it raises an Error violation and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class MaxModulesExceededRule : BaseDeviceRuleEt200S
{
    public MaxModulesExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var currentCount = CalculationService
            .CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph)
            .AsInt();
        var maxCount = CalculationService
            .CalculateValueWithUnit("Limits.ModuleCount.Max", device, deviceGraph)
            .AsInt();

        // A maximum of zero skips the comparison, so a zero limit never produces a violation.
        if (maxCount == 0)
        {
            return;
        }

        // With a maximum of 10, a count of 10 passes and 11 is reported; only the maximum goes
        // into InvolvedObjects.
        if (currentCount > maxCount)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device, Rule = this, InvolvedObjects = [maxCount]
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        var baseCheck = base.When();
        if (baseCheck is false)
        {
            return false;
        }

        var et200SDevices = IterateDevices(d => d.DeviceTypeId == "ET200_S");
        return et200SDevices;
    }
}
