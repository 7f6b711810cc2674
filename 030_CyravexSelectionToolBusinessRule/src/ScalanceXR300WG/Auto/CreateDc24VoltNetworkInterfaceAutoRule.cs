/*
 * Runs the shared BaseSwitchDc24VoltNetworkInterfaceAutoRule logic for ScalanceXR300WG devices,
 * but only after NotExistsRackAutoRule and SetRackInfoAutoRule are done. It marks itself done in
 * Then.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300WG.Auto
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
            // The rack prerequisites are tested before base.When, so neither the base checks nor
            // device iteration run until both rack rules are done.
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
            // The IterateDevices result is ignored, so the rule fires whenever the checks above
            // pass.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXR300WG");
            return true;
        }
    }
}
