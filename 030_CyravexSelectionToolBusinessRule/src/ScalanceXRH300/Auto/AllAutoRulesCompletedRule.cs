/*
 * Marks the end of the ScalanceXRH300 automatic phase. When succeeds once the base check passes
 * and ArticleInWrongDeviceTypeRule plus this namespace's NotExistsRackAutoRule,
 * SetRackInfoAutoRule and CreateDc24VoltNetworkInterfaceAutoRule are done. Then marks this rule
 * done. SetSlotsToModulesAutoRule is not among the awaited rules.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto
{
    public class AllAutoRulesCompletedRule : Base.BaseRule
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

            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
