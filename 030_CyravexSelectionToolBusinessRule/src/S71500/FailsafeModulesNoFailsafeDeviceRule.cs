/*
 * Reports an error for an S7-1500 device that is not failsafe yet has a non-CPU module with the
 * IsFailsafe article property plugged in its racks. It then retracts the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleS71500
{
    public FailsafeModulesNoFailsafeDeviceRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);

        if(device == null)
            return;

        // Only devices whose Failsafe value is falsy continue; a failsafe device may hold such
        // modules.
        if(!device["Failsafe"].IsFalsy())
            return;

        var failsafeModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(device, "IsFailsafe", deviceGraph, ProductService).ToList();
        if(!failsafeModules.Any())
            return;

        // Failsafe CPUs alone are tolerated, so the violation needs at least one failsafe module
        // outside the CPU group.
        if(!failsafeModules.Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleProperties.Values.ArticleGroup.CPU)).Any())
            return;

        this.ConstraintViolations.Add(new RuleConstraintViolation(device, this));
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
