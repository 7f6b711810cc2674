/*
 * Reports an error for an S7-1500 device whose ActiveBackplaneBus property is set while
 * HighAvailabilityAndRedundancy is not truthy. It also retracts that device from the fact base.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class ActiveBackplaneOnlyWithHighAvailabilityRule : BaseDeviceRuleS71500
{
    public ActiveBackplaneOnlyWithHighAvailabilityRule()
    {
        RuleType = RuleTypes.Error;
    }
    protected override void OnDeviceSelected(Device device)
    {
        if(device == null)
            return;

        // A falsy ActiveBackplaneBus leaves nothing to check, and truthy high availability makes
        // the combination valid.
        if(device.GetProperty("ActiveBackplaneBus").IsFalsy())
            return;

        if(device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy())
            return;

        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });

        FactLocator.Retract(device);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
