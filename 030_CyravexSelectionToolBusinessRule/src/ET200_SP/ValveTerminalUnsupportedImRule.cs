/*
 * Reports an error when an ET 200SP device combines a high-speed interface module with a valve
 * terminal. Then scans all ET200_SP devices, narrows their rack modules to interface modules and
 * valve terminals, and stops at the first device that has both. IsValveTerminal and
 * HasValveTerminal are inherited from ValveTerminalBaseRule.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

public class ValveTerminalUnsupportedImRule : ValveTerminalBaseRule
{
    public ValveTerminalUnsupportedImRule()
    {
        RuleType = "Error";
    }

    public override void Then()
    {
        base.Then();

        var devices = SolutionGraph.GetIdentifiables<Device>().Where(device => device.DeviceTypeId == "ET200_SP");

        foreach (var device in devices)
        {
            var modules = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Where(
                    module => IsInterfaceModule(module) || IsValveTerminal(module))
                .ToList();

            // Both tests must pass; a device with only one of the two is skipped.
            if (!HasImHighSpeed(modules) || !HasValveTerminal(modules))
            {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            // At most one violation is recorded per run, even if several devices match.
            break;
        }
        MarkAsDone<ValveTerminalUnsupportedImRule>();
    }

    /// <summary>
    /// Runs on the already filtered list, so a module in "ImHighSpeed" counts only if it also
    /// passed IsInterfaceModule or IsValveTerminal.
    /// </summary>
    private bool HasImHighSpeed(IEnumerable<Module> modules) => modules.Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "ImHighSpeed"));

    private bool IsInterfaceModule(IArticle module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
      
        if (!IsDone<AllAutoRulesCompletedRule>())
        {
            return false;
        }

        return IterateDevices(device => device.DeviceTypeId == "ET200_SP");
    }
}
