/*
 * Gate rule for the ScalanceX500 automatic rules. When passes only after the base check and once
 * ArticleInWrongDeviceTypeRule, NotExistsRackAutoRule, SetRackInfoAutoRule,
 * SetSlotsToModulesAutoRule and CreateDc24VoltNetworkInterfaceAutoRule are all done. Then marks
 * this rule done.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto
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

            // Unlike the ScalanceX300 gate, this one also waits for the slots created for modules
            // by SetSlotsToModulesAutoRule.
            if (!IsDone<SetSlotsToModulesAutoRule>())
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
