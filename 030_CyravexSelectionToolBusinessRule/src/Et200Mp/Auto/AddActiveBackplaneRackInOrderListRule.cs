/*
 * Applies the inherited order-list rule only to devices whose DeviceTypeId is "ET200_MP", then
 * marks itself done, which AddActiveBackplaneSlotCoversAutoRule waits for before adding slot
 * covers.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    public class AddActiveBackplaneRackInOrderListRule : BaseAddActiveBackplaneRackInOrderListRule
    {
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }

        public override void Then()
        {
            base.Then();

            // Marking only after base.Then means the slot-cover rule never sees this rule as done
            // before the base work has run.
            this.MarkAsDone<AddActiveBackplaneRackInOrderListRule>();
        }
    }
}
