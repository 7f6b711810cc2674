/*
 * Reports an error when an ET200_S device with an interface module holds a serial-interface module
 * whose address space is "32Byte" but has no plugged module from any of the listed
 * interface-module article groups. The first plugged "Interfacemodule" is used only to name it in
 * the violation alongside the offending serial module. At most one violation is added per call,
 * after which the device and graph are retracted.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AddressSpaceSiModuleToBigRule: BaseDeviceRuleEt200S
{
    public AddressSpaceSiModuleToBigRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var interfaceModule = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService).FirstOrDefault();
        if (interfaceModule == null)
        {
            return;
        }

        var serialIfModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "SerialInterface", deviceGraph, ProductService).ToList();
        if (!serialIfModules.Any())
        {
            return;
        }

        // These article-group names are passed to GetPluggedModulesInRacksByArticleGroups. A
        // module from any one of them allows the 32Byte setting.
        var interfaceModuleGroups = new List<string>
        {
            "Interfacmodule151Standard",
            "Interfacmodule151Fo",
            "Interfacmodule151HighFeature",
            "Interfacemodule151PnFCpu",
            "Interfacemodule151PnCpu"
        };

        foreach (var serialInterface in serialIfModules)
        {
            // The "as string" cast makes a missing or non-string property compare unequal, so such
            // modules never trigger the rule. The group lookup does not depend on the serial
            // module, so it gives the same answer on every pass of the loop.
            if (serialInterface["AddressSpaceSerialInterface"] as string == "32Byte" 
                && !SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, interfaceModuleGroups, deviceGraph, ProductService).Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { interfaceModule, serialInterface}
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                // Breaking after the first hit keeps the report to one violation per device.
                break;
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d=>d.DeviceTypeId == "ET200_S");
    }
}
