/*
 * Specialises the inherited DC 24 V network interface rule for S1500 devices by treating every
 * device as one with normal racks, never rackless or with switch racks. When waits for
 * SetMandatoryInfeedAutoRule and SyncRedundantModulesAutoRule to be done before the inherited
 * check, and Then marks the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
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

            MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }

        public override bool When()
        {
            if (!IsDone<SetMandatoryInfeedAutoRule>())
                return false;

            if (!IsDone<SyncRedundantModulesAutoRule>())
                return false;

            if (!base.When()) return false;

            // The device filter's result is not used, so When returns true once the earlier checks
            // pass.
            IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);

            return true;
        }
    }
}
