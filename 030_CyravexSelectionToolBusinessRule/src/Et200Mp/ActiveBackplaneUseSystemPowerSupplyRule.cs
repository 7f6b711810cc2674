/*
 * Reports a violation for an ET200_MP device whose ActiveBackplaneBus key value is not falsy,
 * unless the inherited IsValidConfiguration accepts it. That check is called with
 * SlotNearby.Successor and the Interfacemodule group. RuleType is not set here, so it stays as the
 * base class leaves it.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class ActiveBackplaneUseSystemPowerSupplyRule : BaseSystemPowerSupplyRule
    {
        protected override void OnDeviceSelected(Device device)
        {
            if (device.GetKeyValueAsBool("ActiveBackplaneBus").IsFalsy()|| IsValidConfiguration(device, SlotNearby.Successor, "Interfacemodule"))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }
    }
}
