/*
 * Reports an error when a failsafe module on an ET200_S device is plugged directly after a module
 * from the PowermodulePmeFpp or PowermodulePmeFpm article groups. Failsafe modules are those with
 * the IsFailsafe article property, excluding power modules. For each one, the incoming slot, its
 * predecessor slot and the module plugged there are looked up in the graph. The first match
 * records one violation naming that module and retracts the device and its graph.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class FailsafeModuleAfterPmeFRule : BaseDeviceRuleEt200S
{
    public FailsafeModuleAfterPmeFRule()
    {
        // meta data
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        // Modules in the Powermodule group are dropped from the list even when they carry
        // IsFailsafe.
        var failsafeModules = device
            .GetPluggedModulesInRacksByArticleProperty("IsFailsafe", deviceGraph,
                ProductService)
            .Where(m => !ProductService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroups.Powermodule))
            .ToList();

        if (!failsafeModules.Any())
        {
            return;
        }

        var pmeFArticles = new List<string>() { ArticleGroups.PowermodulePmeFpp, ArticleGroups.PowermodulePmeFpm };

        foreach (var failsafeModule in failsafeModules)
        {
            var slot = failsafeModule.GetSlotIncoming(deviceGraph);

            // A module with no incoming slot, no predecessor slot, or nothing plugged in that slot
            // is skipped rather than treated as a violation.
            if (null == slot)
            {
                continue;
            }
            // get predecessor slot
            var powerSlot = slot.GetPredecessorSlot(deviceGraph);
            if (null == powerSlot)
            {
                continue;
            }
            // check for powermodule
            var powerModule = powerSlot.PluggedModule(deviceGraph);
            if (null == powerModule)
            {
                continue;
            }

            if (ProductService.GetArticleGroupNames(powerModule.Mlfb).ToList().Intersect(pmeFArticles).Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new[] { failsafeModule }
                });


                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                // Returning here limits the result to one violation per device, unlike the
                // motor-starter check, which keeps looping.
                return;
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Facts
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
