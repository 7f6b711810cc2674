/*
 * Limits the inherited rule that adjusts slots for an active backplane bus to S1500 controllers,
 * and marks itself done once the inherited action has run, for IsDone checks elsewhere.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class ChangeSlotsByActiveBackplaneBusAutoRule : BaseChangeSlotsByActiveBackplaneBusAutoRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<ChangeSlotsByActiveBackplaneBusAutoRule>();
        }
    }
}
