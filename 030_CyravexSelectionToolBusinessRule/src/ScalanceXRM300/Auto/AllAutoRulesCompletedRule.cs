/*
 * Marks the end of the ScalanceXRM300 automatic phase. When needs only the base check and a done
 * ArticleInWrongDeviceTypeRule, with no device-specific auto rules awaited. Then marks this rule
 * done.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXRM300.Auto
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

            return true;
        }
    }
}
