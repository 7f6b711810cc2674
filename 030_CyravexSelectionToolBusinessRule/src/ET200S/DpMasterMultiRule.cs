/*
 * Flags an ET200_S device that has more than one module of the DpMasterInterface article group
 * plugged into its racks. It records one error and retracts the device and its graph from the fact
 * locator.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class DpMasterMultiRule : BaseDeviceRuleEt200S
{
    public DpMasterMultiRule()
    {
        // meta data
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var dpMasterInterfaceModules = device
            .GetArticlesPluggedInRacks<Module>(deviceGraph)
            .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroups.DpMasterInterface))
            .ToList();
        // One such module is allowed. With two or three, a single violation is added, and it names
        // only the first module found.
        if (dpMasterInterfaceModules.Count > 1)
        {
            ConstraintViolations.Add(new RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new []{ dpMasterInterfaceModules.First() }
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    /// <summary>
    /// Only devices whose DeviceTypeId is exactly "ET200_S" are admitted, and only after the base
    /// checks pass.
    /// </summary>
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
