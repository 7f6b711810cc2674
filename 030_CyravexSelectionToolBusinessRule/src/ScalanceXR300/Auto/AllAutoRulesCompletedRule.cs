/*
 * Marks the end of the ScalanceXR300 automatic phase. When succeeds only after the base check
 * passes and IsDone reports ArticleInWrongDeviceTypeRule, NotExistsRackAutoRule,
 * SetRackInfoAutoRule, SetSlotsToModulesAutoRule and CreateDc24VoltNetworkInterfaceAutoRule as
 * done; Then marks this rule itself done.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto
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

            // The checks stop at the first prerequisite that is not yet done.
            if (!IsDone<GeneralInitial.ArticleInWrongDeviceTypeRule>())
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
