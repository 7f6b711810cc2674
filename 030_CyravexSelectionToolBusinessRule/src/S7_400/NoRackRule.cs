/*
 * Warns when GetArticlesUnplugged returns no racks at all for an S7_400 device, recording one
 * violation against the device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class NoRackRule : BaseDeviceRuleS7400
{
    public NoRackRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Only the count matters here: any positive count passes, whatever the rack types, and
        // rack types are checked by NoCentralRackRule.
        var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).Count();

        if (unpluggedRacks < 1)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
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
