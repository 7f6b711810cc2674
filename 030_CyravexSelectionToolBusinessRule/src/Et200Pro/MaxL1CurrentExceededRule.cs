/*
 * Checks that a device's calculated L1 current stays within its calculated maximum. When it does
 * not, the rule records a violation on the device and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxL1CurrentExceededRule : BaseDeviceRuleEt200Pro
{
    /// <summary>
    /// A fixed 5 A value; it takes no part in the comparison and is only reported in the violation.
    /// </summary>
    private readonly ValueWithUnit _maxL1CurrentForDevice = ValueWithUnit.Create(5d, Unit.Ampere);

    public MaxL1CurrentExceededRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);

        ValueWithUnit currentL1Current =
            CalculationService.CalculateValueWithUnit("Limits.CurrentL1.Current", device, deviceGraph);

        ValueWithUnit maxL1Current = CalculationService.CalculateValueWithUnit("Limits.CurrentL1.Max", device, deviceGraph);
        // A null current means there is nothing to check; otherwise only a current strictly above
        // the maximum goes on to the violation.
        if (currentL1Current.IsNull || currentL1Current <= maxL1Current)
        {
            return;
        }

        // The reported value is the 5 A field converted to milliamperes and turned into a string,
        // not the calculated maximum.
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device, Rule = this, InvolvedObjects = new object[]
            {
                _maxL1CurrentForDevice.AsUnit(Unit.MilliAmpere).ToString()
            }
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
