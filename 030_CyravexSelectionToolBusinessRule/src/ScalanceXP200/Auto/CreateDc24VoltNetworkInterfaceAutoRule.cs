/*
 * Runs the shared BaseSwitchDc24VoltNetworkInterfaceAutoRule logic for ScalanceXP200 devices and
 * marks itself done in Then.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXP200.Auto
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
            // The IterateDevices result is discarded and true is returned. The rule therefore
            // fires, and sets its done mark, even when no XP200 device is present.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXP200");
            return true;
        }
    }
}
