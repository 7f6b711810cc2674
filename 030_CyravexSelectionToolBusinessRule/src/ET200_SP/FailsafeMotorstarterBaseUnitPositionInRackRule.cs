/*
 * Reports an error on an ET200_SP device when the inherited HasFirstMotorstarterBuMs10Accessory
 * check is true for its graph. It then retracts the device and its graph from the fact locator, so
 * the rule yields at most one violation per device.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class FailsafeMotorstarterBaseUnitPositionInRackRule : BaseMotorStarterRuleEt200Sp
    {
        public FailsafeMotorstarterBaseUnitPositionInRackRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            if (!HasFirstMotorStarterBuMs10Accessory(deviceGraph, device))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// Thin forwarder to the base-class check, whose name differs only in letter case. It adds
        /// no logic of its own.
        /// </summary>
        private bool HasFirstMotorStarterBuMs10Accessory(ISolutionGraph deviceGraph, Device device) =>
            HasFirstMotorstarterBuMs10Accessory(deviceGraph, device);

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
