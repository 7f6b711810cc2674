/*
 * Runs the switch 24 V network interface rule for "ScalanceXCM100_XCH100" devices only after this
 * family's rack creation and rack info rules are done. Then marks completion, which
 * AllAutoRulesCompletedRule in this namespace waits for.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto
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
            // The prerequisite checks come before base.When, so the base check is not evaluated
            // until both rack rules have finished.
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

            IterateDevices(device => device.DeviceTypeId == "ScalanceXCM100_XCH100");
            return true;
        }
    }
}
