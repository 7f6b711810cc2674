/*
 * Reports an error when any module of the listed article groups plugged into an ET200_S device has
 * ConfigurationControl set while the device itself does not. Both properties count as set only
 * when they hold exactly bool.TrueString, so a missing value, a non-string value or a lowercase
 * "true" reads as not set.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ConfigurationControlDevicePropertyNotSetRule : BaseDeviceRuleEt200S {
    public ConfigurationControlDevicePropertyNotSetRule() {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var device = GetDevice(deviceGraph);

        if (device == null) {
            return;
        }

        var articleGroupNames = new List<string>
        {
            "PowermoduleElectronic",
            "ElectronicModule",
            "FunctionModule",
            "IoLinkMaster",
            "Reservemodule"

        };
        
        var pluggedModules = device.GetPluggedModulesInRacksByArticleGroups( articleGroupNames, deviceGraph, ProductService).ToList();

        // Example: one electronic module holding "True" and a device holding "False" or nothing
        // reaches the violation below; with no such module the rule stops here.
        var configurationControl = pluggedModules.Any(mod => mod["ConfigurationControl"] as string == bool.TrueString);
        if (!configurationControl) {
            return;
        }

        if (device["ConfigurationControl"] as string != bool.TrueString) {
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
