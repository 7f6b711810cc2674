/*
 * Warns when an S7_400 device has racks but none of them has RackType "Central". A device with no
 * racks at all gets no violation here, so this rule and NoRackRule never both fire for the same
 * device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class NoCentralRackRule : BaseDeviceRuleS7400
{
    public NoCentralRackRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

        // With an empty rack list there is nothing to check, and the missing-rack case falls to
        // NoRackRule.
        if (!unpluggedRacks.Any())
        {
            return;
        }

        // Check if there is at least one central rack
        var CentralRack = unpluggedRacks.Count(ra => ra.RackType == "Central");

        if (CentralRack < 1)
        {
            // no central rack in this device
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
