/*
 * Raises an error when an S7_400 device with exactly one CPU in its racks needs more input address
 * space than the device provides. Both values come from the calculation service under the keys
 * "Limits.AdressSpaceIn.Current" and "Limits.AdressSpaceIn.Max". On a violation the maximum is
 * reported in bytes, and the device and its graph are retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class AdressSpaceInputExceededRule : BaseDeviceRuleS7400
{
    public AdressSpaceInputExceededRule()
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

        // Zero CPUs or more than one end the rule, which leaves two or more CPUs to
        // AddressSpaceMultiCpuInputErrorRule; only a single CPU continues.
        if (!cpuModules.Any() || cpuModules.Count > 1)
        {
            return;
        }

        // Der aktuell konfigurierte Adressraum.
        var valueAbsoluteCurrentAdressspaceIn = CalculationService.CalculateValueWithUnit(
            "Limits.AdressSpaceIn.Current", device, deviceGraph);

        // Die maximal vorhandenen Adressen.
        var valueAbsoluteMaxAdressSpaceIn = CalculationService.CalculateValueWithUnit(
            "Limits.AdressSpaceIn.Max", device, deviceGraph);

        // Only a current value strictly above the maximum counts as exceeded.
        if (valueAbsoluteCurrentAdressspaceIn > valueAbsoluteMaxAdressSpaceIn)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] {valueAbsoluteMaxAdressSpaceIn.AsUnit(Unit.Byte)}
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph); // Ohne diese Regel drehen wir im Kreis.
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
    }
}
