/*
 * Reports an error when an ET200_M device that holds an interface module uses more output address
 * space than its maximum. Both values are computed by the ET200_M calculation service, and the
 * check is skipped if either is null. On excess, the device and its graph are retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class AdressSpaceOutputExceededRule : BaseDeviceRuleEt200M
{
    public AdressSpaceOutputExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var containsInterfaceModule = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));
        if (!containsInterfaceModule)
        {
            return;
        }
        var currentInput = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph);
        if (currentInput.IsNull)
        {
            return;
        }
        var maxInput = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph);
        if (maxInput.IsNull)
        {
            return;
        }
        // The comparison is strict, so equal values pass.
        if (currentInput > maxInput)
        {
            // Both values are converted to bytes before being attached, so the violation reports
            // them in one unit.
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
            {
                InvolvedObjects = new object[] { currentInput.AsUnit(Unit.Byte), maxInput.AsUnit(Unit.Byte) }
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

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
