/*
 * Configures the base DC 24 V network interface auto rule so that every device counts as one
 * without racks. When runs IterateDevices for "Tim" devices but ignores its result. It then marks
 * the rule done and returns true whenever the base check passes, so the Tim gate can open whether
 * or not a Tim device exists.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Tim.Auto
{
    public class CreateTim1531Dc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        /// <summary>
        /// The three overrides ignore their arguments: only IsDeviceWithoutRacks returns true.
        /// </summary>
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

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The return value is discarded, so finding no Tim device does not stop the rule.
            IterateDevices(d => d.DeviceTypeId == "Tim");
            MarkAsDone<CreateTim1531Dc24VoltNetworkInterfaceAutoRule>();
            return true;
        }
    }
}
