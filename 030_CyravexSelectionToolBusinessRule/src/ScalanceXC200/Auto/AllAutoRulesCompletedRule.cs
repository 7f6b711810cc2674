/*
 * Auto rule that marks itself done only once three ScalanceXC200 rules are all done:
 * NotExistsRackAutoRule, CreateDc24VoltNetworkInterfaceAutoRule and SetRackInfoAutoRule. A single
 * rule that is not done keeps it inactive.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto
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

            if (!IsDone<NotExistsRackAutoRule>())
                return false;

            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
                return false;

            if (!IsDone<SetRackInfoAutoRule>())
                return false;
            

            return true;
        }
    }
}
