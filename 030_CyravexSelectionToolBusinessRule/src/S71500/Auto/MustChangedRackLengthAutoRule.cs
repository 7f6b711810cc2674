/*
 * Restricts the inherited rack-length change rule to S1500 controllers and marks itself done after
 * the inherited action; AllAutoRulesCompletedRule waits for a passed fact of this rule type.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class MustChangedRackLengthAutoRule : BaseMustChangedRackLengthAutoRule
    {
        public override void Then()
        {
            base.Then();

            MarkAsDone<MustChangedRackLengthAutoRule>();
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
        }
    }
}
