/*
 * Reports an S7_1200 device marked Failsafe whose CPU is not failsafe. The device's Failsafe
 * property decides whether the check applies at all. The first module from the Cpu article group
 * plugged in a rack is then checked for its IsFailsafe property.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class FailsafeDeviceNoFailsafeCpuRule : BaseDeviceRuleS71200
{
    public FailsafeDeviceNoFailsafeCpuRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        if (ObjectExtension.IsFalsy(device.GetProperty("Failsafe")))
        {
            return;
        }
        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", deviceGraph, ProductService).ToList();
        // With no CPU plugged there is nothing to compare, so no violation is raised.
        if (!modules.Any())
        {
            return;
        }
        var cpu = modules.First();
        var isFailsafe = ProductService.GetArticlePropertyValue(cpu.Mlfb, "IsFailsafe");
        if (isFailsafe.AsBool())
        {
            return;
        }
        // The violation carries the device name and type, and only the device is retracted, not
        // the graph.
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[] { device.Name, device.DeviceTypeId }
        });
        FactLocator.Retract(device);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
