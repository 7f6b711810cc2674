/*
 * Limits power supply modules on S1500 controllers that are not covered by the redundant-CPU and
 * highly-available-CPU rules beside it. After excluding those cases, it counts modules in the
 * power supply group. Two always pass. Three pass only when slot 0 of the first unplugged rack
 * holds a module. Any other count records an error and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class MaxThreePowerSupplyModuleRule : BaseDeviceRuleS71500
{
    public MaxThreePowerSupplyModuleRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var isRedundantCpuPlugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(IsRedundantCpu);
        var isHighlyAvailableCpuPlugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(IsHighlyAvailableCpu);
        var hasActiveBackplaneBus = device.GetProperty("ActiveBackplaneBus").IsTruthy();

        // These are the cases that MaxThreePowerSupplyModuleRCpuRule and
        // MaxThreePowerSupplyModuleHCpuRule check with their own limit of four, so skipping them
        // here avoids a second report.
        if (isRedundantCpuPlugged || (isHighlyAvailableCpuPlugged && hasActiveBackplaneBus))
        {
            return;
        }

        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);

        var powerSupplyCount = pluggedModules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.PowerSupply));
        if (powerSupplyCount <= 2)
        {
            return;
        }

        // First throws InvalidOperationException when the device has no unplugged rack; the slot
        // is looked up by the name 0.
        var freeSlotToPlug = device.GetArticlesUnplugged<Rack>(deviceGraph).First().GetSlot(deviceGraph, slot => slot.Name == "0");

        // Three supplies with a module in slot 0 pass; three with slot 0 empty fail, and four fail
        // in every case.
        if (null != freeSlotToPlug.PluggedModule(deviceGraph) && powerSupplyCount == 3)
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

    private bool IsRedundantCpu(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CPU)
               && ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.Redundant);
    }

    /// <summary>
    /// Same test as in MaxThreePowerSupplyModuleHCpuRule: the module must be in both the CPU and
    /// HighlyAvailable groups.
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
