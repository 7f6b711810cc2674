/*
 * Limits power supply modules on S1500 controllers that combine a highly available CPU with an
 * active backplane bus. OnDeviceSelected first checks both preconditions: a plugged module in both
 * the CPU and HighlyAvailable article groups, and a truthy ActiveBackplaneBus property. It then
 * counts modules in the power supply group. Above four, it records an error and retracts the
 * device and its graph.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class MaxThreePowerSupplyModuleHCpuRule : BaseDeviceRuleS71500
{
    public MaxThreePowerSupplyModuleHCpuRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var isHighlyAvailableCpuPlugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(IsHighlyAvailableCpu);
        var hasActiveBackplaneBus = device.GetProperty("ActiveBackplaneBus").IsTruthy();

        // If either condition is missing, the device is left to MaxThreePowerSupplyModuleRule,
        // which skips exactly this combination.
        if (!isHighlyAvailableCpuPlugged || !hasActiveBackplaneBus)
        {
            return;
        }

        // The plugged modules are enumerated again here rather than reused from the Any scan
        // above.
        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);

        var powerSupplyCount = pluggedModules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.PowerSupply));
        // Four supplies pass; a fifth triggers the error.
        if (powerSupplyCount <= 4)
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
    /// A module counts only if it belongs to both groups.
    /// </summary>
    private bool IsHighlyAvailableCpu(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CPU)
               && ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.HighlyAvailable);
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
