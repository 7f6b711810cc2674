/*
 * Flags an ET200_SP device as an error when its Redundancy and MotionEnabled properties are both
 * truthy, then retracts the device fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class RedundancyAndMotionControlIncompatibilityRule : BaseDeviceRuleEt200Sp
    {
        public RedundancyAndMotionControlIncompatibilityRule()
        {
            RuleType = RuleTypes.Error;
        }


        protected override void OnDeviceSelected(Device device)
        {
            // A null device is skipped and gets no violation.
            if (device == null)
                return;

            // Check settings
            var Redundancy = device.GetProperty("Redundancy");
            var MotionControl = device.GetProperty("MotionEnabled");

            // Both properties must be truthy; either one alone adds nothing.
            if (Redundancy.IsTruthy() && MotionControl.IsTruthy())
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });

                // The device is retracted from the FactLocator only after its violation has been
                // added.
                FactLocator.Retract(device);
            }
        }

        public override bool When()
        {
            return base.When()
                   && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
