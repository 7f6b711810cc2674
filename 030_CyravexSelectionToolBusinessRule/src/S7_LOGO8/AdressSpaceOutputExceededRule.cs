/*
 * Flags a LOGO8 device whose computed output address usage exceeds its computed limit. When lets
 * the rule run only after the LOGO8 base prerequisites pass and IterateDevices over LOGO8 devices
 * succeeds. OnDeviceSelected then needs a plugged CPU module and reads both limits through the
 * calculation service. If the usage is over the limit, it records an error and retracts the device
 * and its graph.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8;

public class AdressSpaceOutputExceededRule : BaseDeviceRuleS7Logo8 {
    public AdressSpaceOutputExceededRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")))
            return; // for test classes

        // Both values are parsed as integers under invariant culture. If either text does not
        // parse, the rule returns without recording a violation.
        if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph)
                              .ToString(),
                NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture,
                out var adressSpaceOutCurrent)) {
            return;
        }

        if (!int.TryParse(
                CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph).ToString(),
                NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture,
                out var adressSpaceOutMax)) {
            return;
        }

        // Equal values pass. For example, a current value of 65 against a maximum of 64 adds a
        // violation carrying 64.
        if (adressSpaceOutCurrent > adressSpaceOutMax) {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
            {
                InvolvedObjects = [adressSpaceOutMax]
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
