/*
 * Applies the switch variant of the 24 V network interface rule to devices of type
 * "ScalanceXC-400". When filters devices after the base check, and Then records completion only
 * after the base action has run.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC400.Auto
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

            // The result of IterateDevices is ignored, so When returns true once the base check
            // passes, even if no device matched.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXC-400");
            return true;
        }
    }
}
