/*
 * Reports an error when an ET200_S device has ConfigurationControl set to "True", its first
 * plugged Interfacemodule is outside the Profinet article group, and any plugged
 * PowermoduleElectronic module belongs to one of the three listed groups. A Profinet interface
 * module exempts the device from the power module check.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConfigurationControlWrongPowermoduleRule : BaseDeviceRuleEt200S {
    public ConfigurationControlWrongPowermoduleRule() {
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

        var interfaceModule = device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", deviceGraph, ProductService)
            .ToList();
        if (!interfaceModule.Any()) {
            return;
        }



        // Only the first interface module decides; any others plugged into the racks are not
        // examined.
        var pn = ProductService.IsMemberOfArticleGroup(interfaceModule.First().Mlfb, "Profinet");

        if (pn) {
            return;
        }
        
        var possibleModulesArticleGroups = new List<string>
        {
            "PowermoduleElectronicRo",
            "PowermodulePmeFpm",
            "PowermodulePmeFpp"

        };

        var pluggedModules = device.GetPluggedModulesInRacksByArticleGroup("PowermoduleElectronic", deviceGraph, ProductService);
        // One matching power module is enough; example: a PowermoduleElectronic module that is
        // also in PowermodulePmeFpm records the violation, while power modules in none of the
        // three groups let the device pass.
        if (pluggedModules.Any(pm =>
                ProductService.GetArticleGroupNames(pm.Mlfb).Intersect(possibleModulesArticleGroups).Any())) {
            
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
