/*
 * Specializes the base 24 V network interface rule for devices of type "ScalanceXC300" and
 * classifies every such device as one without racks. When runs the base check first, then iterates
 * the matching devices and records the rule as done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto
{
    public class CreateScalanceXc332Dc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        /// <summary>
        /// The three classification overrides ignore their arguments, so every device is reported
        /// as having no racks: neither normal racks nor switch racks.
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

            IterateDevices(d => d.DeviceTypeId == "ScalanceXC300");
            // Completion is recorded during evaluation, whatever the iteration found, and When
            // returns true even when no device matched.
            MarkAsDone<CreateScalanceXc332Dc24VoltNetworkInterfaceAutoRule>();
            return true;
        }
    }
}
