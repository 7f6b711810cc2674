/*
 * Warns when an S7_400 device with two or more CPUs in its racks uses more output address space
 * than CalculateMaxAddressSpaceOutputLessCpu allows. The "Limits.AdressSpaceOut.Current" value is
 * turned into text, parsed as an integer and wrapped in the limit's unit so both sides of the
 * comparison share a unit. A violation reports the limit in bytes and leaves the facts in place.
 */
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Controller;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class AddressSpaceMultiCpuOutputWarnRule : BaseDeviceRuleS7400
{
    public AddressSpaceMultiCpuOutputWarnRule()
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
                .CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph)
                .ToString();
            // NumberStyles.Any with the invariant culture accepts forms such as "1,024" or " 512
            // "; text that still does not parse ends the rule without a warning.
            if (!int.TryParse(textValue, NumberStyles.Any, CultureInfo.InvariantCulture,
                    out var valueOfControlDeviceCurrentAddressSpaceOut))
            {
                return;
            }

            var maxAdressSpaceOut =
                ((CalculationServiceS7400)CalculationService).CalculateMaxAddressSpaceOutputLessCpu(device,
                    deviceGraph);

            // For example, a parsed 2048 against a limit of 1024 in the same unit is reported;
            // 1024 is not, since the test is strictly greater.
            var valueAbsoluteCurrentAdressspaceOut =
                ValueWithUnit.Create(valueOfControlDeviceCurrentAddressSpaceOut, maxAdressSpaceOut.Unit);
            if (valueAbsoluteCurrentAdressspaceOut > maxAdressSpaceOut)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {maxAdressSpaceOut.AsUnit(Unit.Byte)}
                });
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
    }
}
