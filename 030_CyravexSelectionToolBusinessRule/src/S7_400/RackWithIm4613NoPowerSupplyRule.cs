/*
 * Warns for each rack of an S7_400 device that holds an Im4613-group module but no
 * PowerSupply-group module, following the same per-rack pattern as the Im4610 check. Each
 * violation names the offending rack, and the device and graph are left in FactLocator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class RackWithIm4613NoPowerSupplyRule : BaseDeviceRuleS7400
{
    public RackWithIm4613NoPowerSupplyRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // Racks are filtered once up front and their plugged modules are read again inside the
        // loop, so GetPluggedModules runs twice for each Im4613 rack.
        var racksWithIm4613 = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(
            ra => ra.GetPluggedModules(deviceGraph).Any(mod =>
                ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Im4613"))).ToList();

        if (racksWithIm4613.Count < 1)
        {
            return;
        }

        foreach (var im4613Rack in racksWithIm4613)
        {
            if (!im4613Rack.GetPluggedModules(deviceGraph).Any(mod =>
                    ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { im4613Rack.Name }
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
