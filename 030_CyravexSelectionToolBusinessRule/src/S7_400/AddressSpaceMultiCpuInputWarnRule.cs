/*
 * Warns when an S7_400 device with two or more CPUs in its racks uses more input address space
 * than CalculateMaxAddressSpaceInputLessCpu allows. The current value is taken as text from the
 * "Limits.AdressSpaceIn.Current" calculation, parsed as an integer and rewrapped in the limit's
 * unit before the comparison. Unlike the error rule, a violation here leaves the device and graph
 * facts in place.
 */
using System;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Controller;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class AddressSpaceMultiCpuInputWarnRule : BaseDeviceRuleS7400
{
    public AddressSpaceMultiCpuInputWarnRule()
    {
        RuleType = "Warning";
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

        if (!cpuModules.Any() || cpuModules.Count < 2)
        {
            return;
        }

        if (device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
        {
            var textValue = CalculationService
                .CalculateValueWithUnit("Limits.AdressSpaceIn.Current", device, deviceGraph)
                .ToString();
            // If the text form of the calculated value is not an integer in the invariant culture,
            // the rule ends without reporting anything.
            if (!int.TryParse(textValue, NumberStyles.Any, CultureInfo.InvariantCulture,
                    out var valueOfControlDeviceCurrentAddressSpaceIn))
            {
                return;
            }

            var maxAdressSpaceIn =
                ((CalculationServiceS7400)CalculationService).CalculateMaxAddressSpaceInputLessCpu(device,
                    deviceGraph);

            // A null limit also ends the rule without a warning, so no comparison is made against
            // a missing value.
            if (maxAdressSpaceIn.IsNull)
            {
                return;
            }

            // Using the limit's unit puts both operands in one unit: a parsed 4097 is reported
            // against a limit of 4096 in that unit, while 4096 is not.
            var valueAbsoluteCurrentAdressspaceIn =
                ValueWithUnit.Create(valueOfControlDeviceCurrentAddressSpaceIn, maxAdressSpaceIn.Unit);
            if (valueAbsoluteCurrentAdressspaceIn > maxAdressSpaceIn)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {maxAdressSpaceIn.AsUnit(Unit.Byte)}
                });
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
    }
}
