/*
 * Reports an error when more than one PowermoduleElectronic module plugged into an ET200_S device
 * has ConfigurationControl equal to bool.TrueString.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConfigurationControlMoreThanOnePowermoduleRule : BaseDeviceRuleEt200S {
    public ConfigurationControlMoreThanOnePowermoduleRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (device == null) {
            return;
        }

        var pluggedModules = device.GetPluggedModulesInRacksByArticleGroup("PowermoduleElectronic", deviceGraph, ProductService);

        // Only exact "True" strings count; example: three power modules holding "True", "False"
        // and "True" give 2, which exceeds 1 and records one violation, while a single enabled
        // module passes.
        var enabled = pluggedModules.Count(mod => mod["ConfigurationControl"] as string == bool.TrueString);
        if (enabled > 1) {

            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
