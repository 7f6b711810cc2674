/*
 * Warns for each rack of an S7_400 device that holds a module in the Im4610 article group but none
 * in the PowerSupply group. Unlike the device-level warnings, this adds one violation per
 * offending rack and carries the rack's Name as the involved object.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class RackWithIm4610NoPowerSupplyRule : BaseDeviceRuleS7400
{
    public RackWithIm4610NoPowerSupplyRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var racksWithIm4610 = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(
            ra => ra.GetPluggedModules(deviceGraph).Any(mod =>
                ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Im4610"))).ToList();

        if (racksWithIm4610.Count < 1)
        {
            return;
        }

        // Example: two Im4610 racks, one with a supply and one without, give exactly one violation
        // naming the second rack. The device and graph stay in FactLocator.
        foreach (var im4610rack in racksWithIm4610)
        {
            if (!im4610rack.GetPluggedModules(deviceGraph).Any(mod =>
                    ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")))
            {
                ConstraintViolations.Add
                (new RuleConstraintViolation(device, this)
                { 
                    InvolvedObjects = new object[] { im4610rack.Name }
                });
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
