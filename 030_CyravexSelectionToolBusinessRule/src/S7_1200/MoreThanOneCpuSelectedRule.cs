/*
 * Reports an S7_1200 device with more than one module from the Cpu article group plugged in its
 * racks, retracting the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class MoreThanOneCpuSelectedRule : BaseDeviceRuleS71200
{
    public MoreThanOneCpuSelectedRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // Only rack-plugged modules count, so one CPU passes and two or more give a single
        // violation.
        if (device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu")) > 1)
        {
            ConstraintViolations.Add(new RuleConstraintViolation()
            {
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
