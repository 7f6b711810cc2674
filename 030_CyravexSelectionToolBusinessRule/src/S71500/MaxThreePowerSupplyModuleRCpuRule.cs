/*
 * Limits power supply modules on S1500 controllers that carry a redundant CPU, meaning a module in
 * both the CPU and Redundant article groups. Devices without such a CPU return early and are
 * handled by MaxThreePowerSupplyModuleRule, which skips redundant CPUs. When one is present, more
 * than four power supply modules give an error and retract the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class MaxThreePowerSupplyModuleRCpuRule : BaseDeviceRuleS71500
{
    public MaxThreePowerSupplyModuleRCpuRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Any stops at the first redundant CPU it finds.
        if(!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(IsRedundantCpu))
        {
            return;
        }

        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);

        var powerSupplyCount = pluggedModules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.PowerSupply));
        // Four supplies are accepted; five fail.
        if(powerSupplyCount <= 4)
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    /// <summary>
    /// Both group checks go through ProductService for the module's Mlfb.
    /// </summary>
    private bool IsRedundantCpu(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CPU)
               && ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.Redundant);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }
}
