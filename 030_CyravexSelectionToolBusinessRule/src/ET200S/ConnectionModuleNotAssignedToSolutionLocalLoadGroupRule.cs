/*
 * Reports an error when an ET200_S device, unless its FailsafeType is "ProfiSafe", has plugged
 * PowermoduleConnectionPmx modules that are not all contained in a solution-local load group of
 * its ILoadGroupsEt200SFact. Without such modules or without a matching fact the rule does
 * nothing.
 */
#nullable enable

using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConnectionModuleNotAssignedToSolutionLocalLoadGroupRule : BaseDeviceRuleEt200S {
    public ConnectionModuleNotAssignedToSolutionLocalLoadGroupRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (device["FailsafeType"] as string == "ProfiSafe") {
            return;
        }
        
        var pluggedModules = device.GetPluggedModulesInRacksByArticleGroup("PowermoduleConnectionPmx", deviceGraph, ProductService).ToList();
        if (!pluggedModules.Any()) {
            return;
        }

        var loadGroupFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
        if (loadGroupFact == null) {
            return;
        }
        
        // When modules exist but no solution-local load group does, every module is unassigned, so
        // the violation is recorded at once without looping.
        if (!loadGroupFact.LoadGroupsSolutionLocal.Any()) {
            ConstraintViolations.Add(new RuleConstraintViolation {
                Object = device,
                Rule = this
            });
            
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            return;
        }
        
        foreach (var module in pluggedModules) {
            // A module passes if any solution-local group's Modules contains it; the first module
            // found in none records a single violation and ends the check.
            if (loadGroupFact.LoadGroupsSolutionLocal.Any(lg => lg.Modules.Contains(module))) {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation {
                Object = device,
                Rule = this
            });
            
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            return;
        }
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
