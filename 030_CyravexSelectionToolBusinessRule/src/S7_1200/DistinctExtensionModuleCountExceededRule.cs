/*
 * Reports each module type on an S7_1200 device whose plugged count exceeds its
 * MaxModuleCountPerCpu article property. GetModulesCount pairs each module with its count, and
 * OnDeviceSelected reads the limit for each one. AddRuleViolation records the module and its limit
 * and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public partial class DistinctExtensionModuleCountExceededRule : BaseDeviceRuleS71200
{
    public DistinctExtensionModuleCountExceededRule()
    {
        RuleType = "Error";
    }

    private void AddRuleViolation(ISolutionGraph deviceGraph, Device device, Module module, int maxModuleCount)
    {
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[] { module, maxModuleCount }
        });
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var modulesCount = GetModulesCount(deviceGraph, device);
        foreach (var module in modulesCount)
        {
            var modulePropertyResult = ProductService.GetArticlePropertyValue(module.Key.Mlfb, "MaxModuleCountPerCpu");
            // Articles without the property have no limit and are skipped.
            if (modulePropertyResult.IsNull)
            {
                continue;
            }
            var maxModuleCount = modulePropertyResult.AsInt();
            // For example, a limit of 2 with 3 such modules gives a violation, while exactly 2
            // passes.
            if (maxModuleCount < module.Value)
            {
                AddRuleViolation(deviceGraph, device, module.Key, maxModuleCount);
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
