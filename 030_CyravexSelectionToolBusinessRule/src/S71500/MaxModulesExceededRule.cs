/*
 * Reports an error when a controller's current module count, as computed by the calculation
 * service, is above the computed maximum. When picks S1500 devices. On a breach the maximum is
 * attached as an int, and the device and its graph are retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class MaxModulesExceededRule : BaseDeviceRuleS71500
{
    public MaxModulesExceededRule()
    {
        RuleType = RuleTypes.Error;
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        var currentModuleCount = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph);
        var maxModuleCount = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", device, deviceGraph);
        // A null maximum means no limit applies, so the check stops here.
        if (maxModuleCount.IsNull)
        {
            return;
        }

        // Equality passes: 8 modules against a maximum of 8 is accepted, and 9 is not.
        if (maxModuleCount >= currentModuleCount)
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = [maxModuleCount.AsInt()],
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }
}
