/*
 * Reports an error when an ET200_S device's current input address space exceeds its maximum. Both
 * values are calculated by the calculation service under the Limits.AdressSpaceIn keys. Devices
 * without a plugged Interfacemodule are skipped, as are results where either value is null.
 * Otherwise both values are converted to bytes for the violation, and the device and graph are
 * retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AdressSpaceInputExceededRule : BaseDeviceRuleEt200S
{
    public AdressSpaceInputExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule")))
        {
            return;
        }

        ValueWithUnit currentAddrSpace = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Current", device, deviceGraph);
        ValueWithUnit maxAddrSpace = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Max", device, deviceGraph);
        // When either calculation returns no value, the rule stays silent instead of reporting
        // against a missing figure.
        if (currentAddrSpace.IsNull || maxAddrSpace.IsNull)
        {
            return;
        }
        // For example, a current value of 130 Byte against a maximum of 128 Byte trips the rule,
        // while equal values do not.
        if (currentAddrSpace > maxAddrSpace)
        {
            // Converting both values to Unit.Byte puts them in the same unit for display.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]{ currentAddrSpace.AsUnit(Unit.Byte), maxAddrSpace.AsUnit(Unit.Byte) }
            });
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
        
        return IterateDevices(d=>d.DeviceTypeId == "ET200_S");
    }
}
