/*
 * Runs the shared 24 V network interface auto rule for ScalanceXRH300 devices once this
 * namespace's NotExistsRackAutoRule and SetRackInfoAutoRule are done, and marks itself done in
 * Then.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto
{
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseSwitchDc24VoltNetworkInterfaceAutoRule
    {
        public override void Then()
        {
            base.Then();
            this.MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }

        public override bool When()
        {
            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetRackInfoAutoRule>())
            {
                return false;
            }

            if (!base.When())
            {
                return false;
            }

            // The IterateDevices result is not used, so When returns true once the checks above
            // pass.
            this.IterateDevices(device => device.DeviceTypeId == "ScalanceXRH300");

            return true;
        }
    }
}
