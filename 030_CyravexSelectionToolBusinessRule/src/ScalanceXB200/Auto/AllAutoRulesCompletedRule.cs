/*
 * Auto rule that fires only after CreateDc24VoltNetworkInterfaceAutoRule from the same namespace
 * is marked done. Then marks this rule done as well, so later rules can wait on it.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXB200.Auto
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
            if (!base.When()) return false;
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
                return false;

            return true;
        }
    }
}
