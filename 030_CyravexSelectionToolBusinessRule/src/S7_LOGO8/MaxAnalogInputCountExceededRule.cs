/*
 * Compares a LOGO8 device's computed analog input count with its computed maximum, once the base
 * prerequisites pass and a plugged CPU module is confirmed. If the count is over the maximum, it
 * records an error and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8;

public class MaxAnalogInputCountExceededRule : BaseDeviceRuleS7Logo8 {
    public MaxAnalogInputCountExceededRule() {
        RuleType = "Error";
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")))
            return; // for test classes

        // There is no TryParse guard here, unlike the address-space rule. Whatever AsInt yields is
        // compared directly.
        var analogInputCount = CalculationService.CalculateValueWithUnit("Limits.AnalogInput", device, deviceGraph).AsInt();
        var maxAnalogInputCount = CalculationService.CalculateValueWithUnit("Limits.MaxAnalogInput", device, deviceGraph).AsInt();

        // Only a strict excess fails. For example, 8 inputs against a maximum of 8 passes, while 9
        // against 8 adds the violation.
        if (analogInputCount > maxAnalogInputCount) {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = [maxAnalogInputCount, analogInputCount, maxAnalogInputCount]
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
    }
}
