/*
 * Compares a device's calculated current backplane bus width with its calculated maximum, and
 * records a violation on the device when the current value is larger. Both values come from
 * CalculationService and are parsed as integers from their text. The violation carries the excess
 * and the maximum, and the device and its graph are then retracted.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxBackplaneBusWidthExceedRule : BaseDeviceRuleEt200Pro
{
    public MaxBackplaneBusWidthExceedRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        // Each value is turned into its string and parsed with the invariant culture; if either
        // text is not an integer, the rule returns without a violation.
        if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.BackplaneBusWidth.Current", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out int currentBackplaneBusWidth))
        {
            return;
        }

        if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.BackplaneBusWidth.Max", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out int maxBackplaneBusWidth))
        {
            return;
        }

        // Example: current 12 and maximum 10 give InvolvedObjects of 2 and 10, with the excess
        // first.
        if (currentBackplaneBusWidth > maxBackplaneBusWidth)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device, Rule = this, InvolvedObjects = new object[]
                {
                    currentBackplaneBusWidth - maxBackplaneBusWidth, maxBackplaneBusWidth
                }
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
