/*
 * Applies the shared Dc24Volt network interface auto rule to NetworkTransitions devices, treating
 * each one as a device with normal racks and never as rackless or with switch racks. When iterates
 * those devices after the base check and returns true. Then marks the rule done, which the
 * matching AllAutoRulesCompletedRule waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.NetworkTransitions.Auto
{
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
        {
            return true;
        }

        protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
        {
            return false;
        }

        protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
        {
            return false;
        }

        public override void Then()
        {
            base.Then();
            this.MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            this.IterateDevices(device => device.DeviceTypeId == "NetworkTransitions");
            return true;
        }
    }
}
