/*
 * Reports an error for an S7-1500 device whose HighAvailabilityAndRedundancy and MotionEnabled
 * properties are both truthy. It lists the device as involved object and retracts it together with
 * its graph.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class HighAvailabilityAndMotionControlNotCompatibleRule : BaseDeviceRuleS71500
{
    public HighAvailabilityAndMotionControlNotCompatibleRule()
    {
        RuleType = RuleTypes.Error;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);

        if(device == null)
            return;

        var HighAvailabilityResult = device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
        var MotionEnabled = device.GetProperty("MotionEnabled").IsTruthy();

        // Either flag being falsy is enough to accept the device; for example, high availability
        // on with motion off passes.
        if( !HighAvailabilityResult || !MotionEnabled)
            return;

        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this ,InvolvedObjects = new object[] { device } });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
}
