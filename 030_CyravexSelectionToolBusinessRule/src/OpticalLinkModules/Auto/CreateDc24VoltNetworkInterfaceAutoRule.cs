/*
 * Applies the shared Dc24Volt network interface auto rule to OpticalLinkModules devices, treating
 * each one as a device without racks and never as one with normal or switch racks. When iterates
 * those devices after the base check and returns true. Then marks the rule done for the matching
 * AllAutoRulesCompletedRule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.OpticalLinkModules.Auto
{
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
        {
            return false;
        }

        protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
        {
            return true;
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
            this.IterateDevices(device => device.DeviceTypeId == "OpticalLinkModules");
            return true;
        }
    }
}
