/*
 * Raises an error when an S7_400 device with two or more CPUs plugged in its racks needs more
 * output address space than its limit. The current value comes from the
 * "Limits.AdressSpaceOut.Current" calculation, and the limit comes from
 * CalculateMaxAddressSpaceOutputAllCpu on the S7400 calculation service. A violation carries the
 * limit in bytes and is followed by retracting the device and its graph.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Controller;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class AddressSpaceMultiCpuOutputErrorRule : BaseDeviceRuleS7400
{
    public AddressSpaceMultiCpuOutputErrorRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
        {
            return;
        }

        var cpuModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                device, "Cpu", deviceGraph, ProductService)
            .ToList();

        // Fewer than two CPU modules end the rule here.
        if (!cpuModules.Any() || cpuModules.Count < 2)
        {
            return;
        }

        if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
        {
            var valueAbsoluteMaxAdressSpaceOut = CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceOut.Current", device, deviceGraph);

            // The cast throws InvalidCastException if the located service is not a
            // CalculationServiceS7400.
            var maxAddressSpaceOut = ((CalculationServiceS7400)CalculationService)
                .CalculateMaxAddressSpaceOutputAllCpu(device, deviceGraph);

            // Equal values pass; only a current value strictly above the limit is reported.
            if (valueAbsoluteMaxAdressSpaceOut > maxAddressSpaceOut)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {maxAddressSpaceOut.AsUnit(Unit.Byte)}
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph); // Ohne diese Regel drehen wir im Kreis.
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
    }
}
