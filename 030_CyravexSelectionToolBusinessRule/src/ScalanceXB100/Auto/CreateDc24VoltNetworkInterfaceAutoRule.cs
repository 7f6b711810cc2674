/*
 * Auto rule for ScalanceXB100 devices that runs the inherited network-interface handling. Then
 * marks it done, which AllAutoRulesCompletedRule waits on.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXB100.Auto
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
            if (!base.When()) return false;

            // The IterateDevices result is discarded. The rule returns true whenever the inherited
            // check passes, even if no device matches.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXB100");

            return true;
        }
    }
}
