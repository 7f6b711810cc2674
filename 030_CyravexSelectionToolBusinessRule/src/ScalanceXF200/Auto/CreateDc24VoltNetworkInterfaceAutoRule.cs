/*
 * Applies the switch 24 V network interface rule to "ScalanceXF200" devices. Completion is marked
 * in Then, which AllAutoRulesCompletedRule in this namespace waits for.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto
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

            // The IterateDevices result is ignored, so When returns true whenever the base check
            // passes.
            IterateDevices(device => device.DeviceTypeId == "ScalanceXF200");
            return true;
        }
    }
}
