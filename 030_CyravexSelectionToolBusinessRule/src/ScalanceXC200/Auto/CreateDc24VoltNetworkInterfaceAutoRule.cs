/*
 * Auto rule for ScalanceXC200 devices that runs the inherited network-interface handling only
 * after both rack rules are done. Then marks it done for AllAutoRulesCompletedRule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto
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
            // These done checks come before base.When, so the inherited condition is not evaluated
            // at all while either rack rule is unfinished.
            if (!IsDone<NotExistsRackAutoRule>())
                return false;

            if (!IsDone<SetRackInfoAutoRule>())
                return false;

            if (!base.When()) return false;

            // The IterateDevices result is discarded, so the rule returns true once base.When
            // passes, even if no device matches.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXC200");

            return true;
        }
    }
}
