/*
 * Reports an error when an ET200_S device whose Failsafe property is falsy still holds modules
 * with the IsFailsafe article property, not counting modules in the IM article group. The device
 * and its graph are then retracted.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleEt200S
{
    public FailsafeModulesNoFailsafeDeviceRule()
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

        // device is failsafe?
        if (!device["Failsafe"].IsFalsy())
        {
            // A device marked failsafe may carry failsafe modules, so the rule ends here.
            return;
        }

        // search for failsafe modules
        if (!device
                .GetPluggedModulesInRacksByArticleProperty("IsFailsafe", deviceGraph, ProductService)
                .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroups.IM))
                .Any())
        {
            // Only failsafe modules outside the IM group count. For example, a failsafe IM on its
            // own raises nothing.
            return;
        }


        ConstraintViolations.Add(new RuleConstraintViolation(device, this));

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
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
