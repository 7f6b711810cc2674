/*
 * Adds a violation for an "ET200_MP" device when its ActiveBackplaneBus key is false and
 * IsValidConfiguration fails. That check looks at the predecessor slot for an "Interfacemodule".
 * With the key true, the second check is skipped and the device is never flagged.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using System;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class UseSystemPowerSupplyRule : BaseSystemPowerSupplyRule
    {
        protected override void OnDeviceSelected(Device device)
        {
            if (!device.GetKeyValueAsBool("ActiveBackplaneBus") &&
                !IsValidConfiguration(device, SlotNearby.Predecessor, "Interfacemodule"))
            {
                this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }
    }
}
