/*
 * Adds an acknowledgeable info violation to every "ET200_MP" device, with no condition. Nothing in
 * the device graph is examined beyond locating the device.
 */
using Cyravex.Rule;
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.Rules;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class PayLoadLengthRule : BaseDeviceRuleEt200Mp, IAcknowledgeableRule
    {
        public PayLoadLengthRule()
        {
           RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Added on every evaluation for each matching device, so there is no path that
            // suppresses it.
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
