/*
 * Reports an error when an ET200_M device that holds an interface module uses more input address
 * space than its maximum. Both values come from named expressions in the ET200_M calculation
 * service, and the check is skipped if either one is null. On excess, the violation carries both
 * values, and the device and its graph are retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class AdressSpaceInputExceededRule : BaseDeviceRuleEt200M
{
    public AdressSpaceInputExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // A device with no interface module in any rack is not checked at all.
        var containsInterfaceModule = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));
        if (!containsInterfaceModule)
        {
            return;
        }
        var currentInput = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Current", device, deviceGraph);
        if (currentInput.IsNull) { 
            return;
        }
        var maxInput = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Max", device, deviceGraph);
        if (maxInput.IsNull)
        {
            return;
        }
        // The comparison is strict: a current value equal to the maximum passes.
        if (currentInput > maxInput)
        {
            // Both values are attached as calculated, with no unit conversion.
            ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { currentInput, maxInput }
                }
            );
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        if (false == base.When())
        {
            return false;
        }
        
        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
