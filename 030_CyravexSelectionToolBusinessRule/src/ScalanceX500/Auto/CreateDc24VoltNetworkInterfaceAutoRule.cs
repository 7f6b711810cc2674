/*
 * Applies the base switch rule to ScalanceX500 devices once NotExistsRackAutoRule and
 * SetRackInfoAutoRule are done. It does not wait for SetSlotsToModulesAutoRule. Then runs the base
 * action and marks this rule done for the gate rule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto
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

            // The IterateDevices result is ignored, so When returns true whenever the
            // prerequisites and the base check pass, even with no ScalanceX500 device.
            IterateDevices(device => device.DeviceTypeId == "ScalanceX500"); 

            return true;
        }
    }
}
