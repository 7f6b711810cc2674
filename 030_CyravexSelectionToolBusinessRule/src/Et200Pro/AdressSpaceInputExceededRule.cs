/*
 * Reports an error for an ET200_PRO device whose input address space exceeds its maximum. Only
 * devices with a plugged CPU or interface module are checked. Both the current and maximum values
 * come from the ET200_PRO calculation service.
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

public class AdressSpaceInputExceededRule : BaseDeviceRuleEt200Pro
{
    public AdressSpaceInputExceededRule()
    {
        RuleType = "Error";
    }
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Without a CPU or interface module the device has no address-space limit to check.
        if (!device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).Any(IsCpuOrIm))
        {
            return;
        }

        var currentValue = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Current", device, deviceGraph);
        var softwareValue = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Max", device, deviceGraph);

        // Equal values pass, and only a strictly greater current value is an error.
        if (currentValue > softwareValue)
        {
            // The maximum value is passed along as the involved object.
            ConstraintViolations.Add(new RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { softwareValue }
            });

            // Retracting the device and its graph removes them from the fact locator, so rules
            // that run later no longer see this over-limit device.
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
