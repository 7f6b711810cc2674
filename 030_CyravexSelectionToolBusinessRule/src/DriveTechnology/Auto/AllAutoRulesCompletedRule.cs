/*
 * Acts as a completion marker for the automatic drive technology rules. When holds only once the
 * base check passes and both ArticleInWrongDeviceTypeRule and SetOrderPropertyByDeviceAutoRule are
 * marked done. Then marks this rule itself done, so IsDone<AllAutoRulesCompletedRule> becomes
 * true.
 */
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.DriveTechnology.Auto
{
    public class AllAutoRulesCompletedRule
        : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            this.MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.IsDone<ArticleInWrongDeviceTypeRule>())
            {
                return false;
            }

            if (!this.IsDone<SetOrderPropertyByDeviceAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
