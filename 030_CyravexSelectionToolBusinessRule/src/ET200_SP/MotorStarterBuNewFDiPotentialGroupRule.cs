/*
 * Reports an error for an ET200_SP device whose graph fails IsMototrstarterBaseUnitMs8Ms9Allowed.
 * It then retracts both the device and its graph from the fact store.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MotorStarterBuNewFDiPotentialGroupRule : BaseMotorStarterRuleEt200Sp
    {
        public MotorStarterBuNewFDiPotentialGroupRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            // A graph that yields no device is skipped without a violation.
            if (null == device)
                return;
            if (IsMototrstarterBaseUnitMs8Ms9Allowed(deviceGraph, device))
                return;

            // The violation is recorded first. The device and graph facts are removed afterwards,
            // so they no longer match this or other rules.
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
