/*
 * Reports an error when an ET200_M device with an active backplane bus uses a rack of one specific
 * article number whose RackLength is anything but "Auto". Then() inserts a RulePassedFact typed
 * for this rule, for other rules to resolve.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class ActiveBackplaneBusNotWith160mmRackTypeRule : BaseDeviceRuleEt200M
{
    public ActiveBackplaneBusNotWith160mmRackTypeRule()
    {
        RuleType = "Error";
    }

    public override bool When()
    {
        if (!base.When())
        {
              return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }

    public override void Then()
    {
        // This inserts the passed fact typed for this rule.
        FactLocator.Insert(new RulePassedFact<ActiveBackplaneBusNotWith160mmRackTypeRule>(), this);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device is null)
        {
            return;
        }
        // Only the exact string "True" enables the check.
        if (device["ActiveBackplaneBus"] as string != bool.TrueString)
        {
            return;
        }
        var racks = deviceGraph.GetRacks(device).ToList();
        if (!racks.Any())
        {
            return;
        }
        // A missing or non-string RackLength becomes null, which also differs from "Auto", so such
        // a rack is reported too.
        if (racks.Any(rack => rack.Mlfb == "6ES7390-1AB60-0AA0" && rack["RackLength"] as string != "Auto"))
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }
}
