/*
 * Runs the shared BaseSwitchDc24VoltNetworkInterfaceAutoRule logic for ScalanceXR100WG devices and
 * marks itself done in Then.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR100WG.Auto
{
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseSwitchDc24VoltNetworkInterfaceAutoRule
    {
        public override void Then()
        {
            base.Then();
            MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            // The IterateDevices result is discarded and true is returned. The done mark that
            // AllAutoRulesCompletedRule waits for is therefore set even with no XR100WG device.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXR100WG");
            return true;
        }
    }
}
