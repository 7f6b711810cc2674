/*
 * Marks the Im174 auto phase as finished once CreateArticleAutoRule is done. This type is separate
 * from the ECOPN rule of the same name, and each IsDone check resolves the type through its
 * namespace.
 */
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.Et200_Im174.Auto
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

            if (!IsDone<CreateArticleAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
