/*
 * Reports an error and retracts the device when an S7-1500 device is marked failsafe but its CPU
 * is not.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class FailsafeDeviceNoFailsafeCpuRule : BaseDeviceRuleS71500
{

    public FailsafeDeviceNoFailsafeCpuRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);

        if(device == null)
            return;

        if(device.GetProperty(DeviceProperties.Keys.Failsafe).IsFalsy())
            return;

        var cpus = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleProperties.Values.ArticleGroup.CPU, deviceGraph, ProductService).ToList();
        // With no CPU plugged in any rack there is nothing to compare, so no violation is raised.
        if(!cpus.Any())
            return;

        // Only the first CPU found is tested, so further CPUs do not affect the result.
        var cpu = cpus.First();
        // IsFailsafe is read from product data for the CPU's order number, not from the device.
        if(ProductService.GetArticlePropertyValue(cpu.Mlfb, "IsFailsafe").AsBool())
            return;

        // The device name and type id are passed as involved objects.
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[]
            {
                device.Name,
                device.DeviceTypeId
            }
        });

        FactLocator.Retract(device);

    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
