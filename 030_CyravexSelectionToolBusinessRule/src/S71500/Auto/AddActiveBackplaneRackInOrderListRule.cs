/*
 * Restricts the inherited rule that adds an active-backplane rack to the order list to S1500
 * controllers, and marks itself done after the inherited action has run so other rules can check
 * it with IsDone.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class AddActiveBackplaneRackInOrderListRule : BaseAddActiveBackplaneRackInOrderListRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<AddActiveBackplaneRackInOrderListRule>();
        }
    }
}
