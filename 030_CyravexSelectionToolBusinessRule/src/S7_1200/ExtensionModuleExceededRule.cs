/*
 * Compares an S7_1200 device's current module count with its maximum, both computed by
 * CalculationService from the named calculation keys. When the current value is larger, it reports
 * the CPU together with the maximum. Devices where TryGetCpu finds no CPU are skipped before any
 * calculation runs.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public partial class ExtensionModuleExceededRule : BaseDeviceRuleS71200
{
    public ExtensionModuleExceededRule()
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

    /// <summary>
    /// Reads the calculated value for the given key as an int.
    /// </summary>
    private int CalculateInt(ISolutionGraph deviceGraph, Device device, string calculationType)
    {
        return CalculationService.CalculateValueWithUnit(calculationType, device, deviceGraph).AsInt();
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var cpu = TryGetCpu(deviceGraph, device);
        if (null == cpu)
        {
            return;
        }
        var maxModuleCount = CalculateInt(deviceGraph, device, "Limits.ModuleCount.Max");
        var currentModuleCount = CalculateInt(deviceGraph, device, "Limits.ModuleCount.Current");
        // For example, a maximum of 8 with a current count of 9 reports, while 8 and 8 pass.
        if (currentModuleCount > maxModuleCount)
        {
            AddRuleViolation(deviceGraph, device, cpu, maxModuleCount);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
