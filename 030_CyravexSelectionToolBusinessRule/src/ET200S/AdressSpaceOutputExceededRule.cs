/*
 * Mirrors the input address-space rule for outputs: it reports an error when
 * Limits.AdressSpaceOut.Current exceeds Limits.AdressSpaceOut.Max on an ET200_S device with a
 * plugged Interfacemodule. The violation is built with the (device, rule) constructor and carries
 * both values in bytes. The device and its graph are then retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AdressSpaceOutputExceededRule : BaseDeviceRuleEt200S
{
    public AdressSpaceOutputExceededRule()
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

        ValueWithUnit currentAddrSpace = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph);
        ValueWithUnit maxAddrSpace = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph);

        // No IsNull check comes before this comparison, so how null values compare is decided by
        // the ValueWithUnit operator.
        if (currentAddrSpace > maxAddrSpace)
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
            {
                InvolvedObjects = new object[] { currentAddrSpace.AsUnit(Unit.Byte), maxAddrSpace.AsUnit(Unit.Byte) }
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
