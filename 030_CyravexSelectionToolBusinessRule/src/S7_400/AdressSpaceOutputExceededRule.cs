/*
 * Raises an error when an S7_400 device with a CPU in its racks configures more output address
 * space than the "Limits.AdressSpaceOut.Max" calculation allows, comparing that limit with
 * "Limits.AdressSpaceOut.Current". A violation reports the maximum in bytes and retracts the
 * device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class AdressSpaceOutputExceededRule : BaseDeviceRuleS7400
{
    public AdressSpaceOutputExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var modulesPluggedInRack = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
        // The product service is asked whether each module's Mlfb belongs to the "Cpu" article
        // group. Any number of CPUs from one upward lets the rule continue, and having no plugged
        // modules at all also ends it.
        if (!modulesPluggedInRack.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")))
        {
            return;
        }

        // Der aktuell konfigurierte Adressraum.
        var valueAbsoluteCurrentAdressspaceOut = CalculationService.CalculateValueWithUnit(
            "Limits.AdressSpaceOut.Current", device, deviceGraph);

        // Die maximal vorhandenen Adressen.
        var valueAbsoluteMaxAdressSpaceOut = CalculationService.CalculateValueWithUnit(
            "Limits.AdressSpaceOut.Max", device, deviceGraph);

        if (valueAbsoluteCurrentAdressspaceOut > valueAbsoluteMaxAdressSpaceOut)
        {
            // This uses the constructor form that takes the device and the rule, with the limit as
            // the only involved object.
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
            {
                InvolvedObjects = new object[] {valueAbsoluteMaxAdressSpaceOut.AsUnit(Unit.Byte)}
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
