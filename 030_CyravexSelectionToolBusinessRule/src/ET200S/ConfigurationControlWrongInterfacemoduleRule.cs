/*
 * Reports an error when an ET200_S device has ConfigurationControl set to "True" and its first
 * plugged Interfacemodule belongs to none of the three listed article groups. Devices without
 * ConfigurationControl or without an interface module are left alone.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConfigurationControlWrongInterfacemoduleRule : BaseDeviceRuleEt200S {
    public ConfigurationControlWrongInterfacemoduleRule() {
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

        var possibleModulesArticleGroups = new List<string>
        {
            "Interfacmodule151Standard",
            "Interfacmodule151Fo",
            "Interfacmodule151HighFeature"

        };

        // Only the first interface module is checked, in the order
        // GetPluggedModulesInRacksByArticleGroup returns. Example: if its group names include
        // Interfacmodule151Fo, the intersection is non-empty and no violation is added.
        if (!ProductService.GetArticleGroupNames(interfaceModule.First().Mlfb).Intersect(possibleModulesArticleGroups).Any()) {
            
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
