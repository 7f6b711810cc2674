/*
 * Raises an error when an S7_400 device with two or more CPUs plugged in its racks needs more
 * input address space than its limit. The current value comes from the
 * "Limits.AdressSpaceIn.Current" calculation, and the limit comes from
 * CalculateMaxAddressSpaceInputAllCpuMax on the S7400 calculation service. A violation carries
 * that limit in bytes, and the device and its graph are then retracted.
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

public class AddressSpaceMultiCpuInputErrorRule : BaseDeviceRuleS7400
{
    public AddressSpaceMultiCpuInputErrorRule()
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

        // Configurations with exactly one CPU return here; AdressSpaceInputExceededRule checks
        // those instead.
        if (!cpuModules.Any() || cpuModules.Count < 2)
        {
            return;
        }

        if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
        {
            var valueAbsoluteMaxAdressSpaceIn = CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceIn.Current", device, deviceGraph);

            // The cast throws InvalidCastException if the located service is not a
            // CalculationServiceS7400.
            var maxAddressSpaceIn = ((CalculationServiceS7400)CalculationService)
                .CalculateMaxAddressSpaceInputAllCpuMax(device, deviceGraph);

            // Equal values pass; only a current value strictly above the limit is reported.
            if (valueAbsoluteMaxAdressSpaceIn > maxAddressSpaceIn)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {maxAddressSpaceIn.AsUnit(Unit.Byte)}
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
