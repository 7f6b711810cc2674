/*
 * Reports an error for an ET200_S device with ConfigurationControl set and at least one
 * Interfacemodule plugged when a load group of electronic modules has a supply module holding
 * "False" yet contains a module holding "True". The load groups come from the first
 * ILoadGroupsEt200SFact whose Device equals this device; without one the rule does nothing.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConfigurationControlNotOnPowermoduleRule : BaseDeviceRuleEt200S {
    public ConfigurationControlNotOnPowermoduleRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (device == null) {
            return;
        }

        
        var configurationControl = device["ConfigurationControl"] as string == bool.TrueString;
        if (!configurationControl) {
            return;
        }

        var interfaceModules = device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", deviceGraph, ProductService)
            .ToList();
        if (!interfaceModules.Any()) {
            return;
        }


        var loadGroupFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
        if (loadGroupFact == null) {
            return;
        }
        
        foreach (var loadGroup in loadGroupFact.LoadGroupsElectronicModules) {
            // The supply check needs the exact string "False"; a supply module with no value or
            // any other value never triggers the rule, even when modules in its group hold "True".
            if (loadGroup.ModuleWithSupply["ConfigurationControl"] as string == bool.FalseString) {
                
                if (loadGroup.Modules.Any(m => m["ConfigurationControl"] as string == bool.TrueString)) {
                    ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                    
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    // One violation per device is enough, so the loop ends at the first offending
                    // load group.
                    return;
                }
            }
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
