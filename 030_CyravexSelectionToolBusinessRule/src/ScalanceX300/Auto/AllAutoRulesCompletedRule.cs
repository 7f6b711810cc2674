/*
 * Gate rule for the ScalanceX300 automatic rules. When passes only after the base check and once
 * ArticleInWrongDeviceTypeRule, NotExistsRackAutoRule, SetRackInfoAutoRule and
 * CreateDc24VoltNetworkInterfaceAutoRule are all done. Then marks this rule itself as done.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto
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

            // The checks run in this order, and the first rule that is not done ends When with
            // false.
            if (!IsDone<ArticleInWrongDeviceTypeRule>())
            {
                return false;
            }

            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetRackInfoAutoRule>())
            {
                return false;
            }

            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
