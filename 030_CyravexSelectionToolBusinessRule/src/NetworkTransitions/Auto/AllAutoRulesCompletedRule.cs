/*
 * Completion gate for the NetworkTransitions auto rules: it fires only after both
 * CreateDc24VoltNetworkInterfaceAutoRule and AdjustPnPnCouplerNetworkInterfaces have marked
 * themselves done, and Then marks this rule done in turn.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.NetworkTransitions.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            if (!IsDone<AdjustPnPnCouplerNetworkInterfaces>())
            {
                return false;
            }

            return true;
        }
    }
}
