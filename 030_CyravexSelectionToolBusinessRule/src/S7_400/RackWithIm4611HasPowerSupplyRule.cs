/*
 * Raises an error for each rack of an S7_400 device that holds both an Im4611-group module and a
 * PowerSupply-group module. This is the reverse of the Im4610 and Im4613 checks.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class RackWithIm4611HasPowerSupplyRule : BaseDeviceRuleS7400
{
    public RackWithIm4611HasPowerSupplyRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var racksWithIm4611 = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(
            ra => ra.GetPluggedModules(deviceGraph).Any(mod =>
                ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Im4611"))).ToList();

        if (racksWithIm4611.Count < 1)
        {
            return;
        }

        foreach (var im4611Rack in racksWithIm4611)
        {
            // The loop does not stop after a match. Every such rack adds its own violation naming
            // the rack, and the device and graph are retracted from FactLocator each time, once
            // per offending rack.
            if (im4611Rack.GetPluggedModules(deviceGraph).Any(mod =>
                    ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")))
            {
                ConstraintViolations.Add
                (new RuleConstraintViolation(device, this)
                {
                    InvolvedObjects = new object[] { im4611Rack.Name }
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
