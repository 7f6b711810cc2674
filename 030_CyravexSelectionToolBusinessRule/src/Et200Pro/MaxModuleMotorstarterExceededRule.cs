/*
 * Limits to eight the modules plugged in a device's racks that belong to the MotorStarter,
 * RepairSwitch, RepairSwitchSaftyLocal or DisconnectionModule article groups. When there are more,
 * the rule records one violation on the device and retracts the device and its graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxModuleMotorstarterExceededRule : BaseDeviceRuleEt200Pro
{
    public MaxModuleMotorstarterExceededRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        List<String> moduleGroups = new List<String>() {
        "MotorStarter", "RepairSwitch", "RepairSwitchSaftyLocal", "DisconnectionModule"
        };

        Device? device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        const int maxModules = 8;
        // A module counts when its Mlfb matches the Mlfb of any module the helper returns for
        // those groups, so several modules with the same article number all count. The helper is
        // called again for each module.
        int countModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Count(m =>
            SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, moduleGroups, deviceGraph, ProductService, false).Select(mo => mo.Mlfb).Contains(m.Mlfb));

        // Eight modules are the limit; a ninth matching module gives the violation.
        if (countModules > maxModules)
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
