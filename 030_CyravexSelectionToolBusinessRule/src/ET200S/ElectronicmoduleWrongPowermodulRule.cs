/*
 * Raises an error for each electronic module on an ET200_S device whose directly preceding slot
 * holds a module from the MotorStarter or PowermoduleMotorstarter article groups. Each electronic
 * module is traced from its incoming slot to the predecessor slot, and then to the module plugged
 * there. Any missing link skips that module.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ElectronicmoduleWrongPowermodulRule : BaseDeviceRuleEt200S
{
    public ElectronicmoduleWrongPowermodulRule()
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

        // These article groups must not occupy the slot just before an electronic module.
        var invalidModuleNames = new List<string> { ArticleGroups.MotorStarter, ArticleGroups.PowermoduleMotorstarter };

        var electronicModules = device.GetPluggedModulesInRacksByArticleGroup(ArticleGroups.ElectronicModule, deviceGraph, ProductService);

        foreach (var module in electronicModules)
        {
            var slot = module.GetSlotIncoming(deviceGraph);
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

            // Matches if any article group name of the preceding module appears in the invalid
            // list. For example, a module in PowermoduleMotorstarter gives a non-empty
            // intersection.
            if (ProductService.GetArticleGroupNames(powerModule.Mlfb).ToList().Intersect(invalidModuleNames).Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new[] { module }
                });

                // The loop continues after a match, so several modules can each add a violation,
                // and the retraction is repeated for each one.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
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
