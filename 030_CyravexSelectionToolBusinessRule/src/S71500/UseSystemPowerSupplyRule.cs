/*
 * Adds a violation for an S1500 device that fails the inherited IsValidConfiguration check, run
 * against the predecessor slot and the Cpu group; this class sets no rule type, so the severity
 * comes from the base class.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class UseSystemPowerSupplyRule : BaseSystemPowerSupplyRule
    {
        protected override void OnDeviceSelected(Device device)
        {
            if (IsValidConfiguration(device, SlotNearby.Predecessor, "Cpu"))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
            });
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
