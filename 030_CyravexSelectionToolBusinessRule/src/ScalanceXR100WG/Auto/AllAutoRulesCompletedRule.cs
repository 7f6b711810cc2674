/*
 * Closes the ScalanceXR100WG automatic phase. When requires the base checks plus done marks from
 * ArticleInWrongDeviceTypeRule, CreateDc24VoltNetworkInterfaceAutoRule and SetRackInfoAutoRule,
 * and Then sets this rule's own done mark.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR100WG.Auto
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
            // Each unfinished prerequisite returns false at once, so the rule can fire only after
            // all three are done.
            if (!IsDone<ArticleInWrongDeviceTypeRule>())
            {
                return false;
            }
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }
            if (!IsDone<SetRackInfoAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
