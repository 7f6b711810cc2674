/*
 * Applies the base switch rule to ScalanceX300 devices once NotExistsRackAutoRule and
 * SetRackInfoAutoRule are done. Then runs the base action and marks this rule done, which
 * AllAutoRulesCompletedRule waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto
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
            if(!IsDone<NotExistsRackAutoRule>())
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

            // The result of IterateDevices is ignored. When returns true whenever the
            // prerequisites and the base check pass, even if no ScalanceX300 device matched.
            IterateDevices(device => device.DeviceTypeId == "ScalanceX300"); 

            return true;
        }
    }
}
