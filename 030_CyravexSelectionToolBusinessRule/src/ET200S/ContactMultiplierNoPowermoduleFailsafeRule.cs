/*
 * Reports an error for an ET200_S device that has at least one ContactMultiplier module plugged
 * but no PowermodulePmdFX1 module.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ContactMultiplierNoPowermoduleFailsafeRule : BaseDeviceRuleEt200S {
    public ContactMultiplierNoPowermoduleFailsafeRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        var contactMultipliers = device.GetPluggedModulesInRacksByArticleGroup("ContactMultiplier", deviceGraph, ProductService);

        if (!contactMultipliers.Any()) {
            return;
        }

        // Any number of PowermodulePmdFX1 modules satisfies the rule; example: two contact
        // multipliers and one such power module pass, while the same multipliers with none record
        // the violation.
        var powermodule = device.GetPluggedModulesInRacksByArticleGroup("PowermodulePmdFX1", deviceGraph, ProductService);
        
        if (powermodule.Any()) {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation {
            Object = device,
            Rule = this
        });
          
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
