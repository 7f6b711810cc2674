/*
 * Reports an error for an ET200_PRO device whose output address space exceeds its maximum. It
 * works like the input rule but uses the "AdressSpaceOut" keys. The maximum is given in bytes in
 * the violation.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto;
using Cyravex.Rule.Fact;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class AdressSpaceOutputExceededRule : BaseDeviceRuleEt200Pro
{
    public AdressSpaceOutputExceededRule()
    {
        RuleType = "Error";
    }
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Devices without a plugged CPU or interface module are skipped, because only those
        // modules carry the limit.
        if (!device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).Any(IsCpuOrIm))
        {
            return;
        }

        var currentValue = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph);
        var softwareValue = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph);

        // Only a strictly greater current value counts; equality passes.
        if (currentValue > softwareValue)
        {
            ConstraintViolations.Add(new RuleConstraintViolation()
            {
                Object = device, 
                Rule = this, 
                InvolvedObjects = new object[] { softwareValue.AsUnit(Unit.Byte), softwareValue.AsUnit(Unit.Byte) }
            });

            // The device and its graph are retracted after a violation, so rules that run later no
            // longer see them.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
