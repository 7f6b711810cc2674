/*
 * Gate for the software auto rules. When passes only after both CreateArticleAutoRule and
 * SetConfigurationIncompleteAutoRule have marked themselves done. Then inserts a RulePassedFact
 * for this class that other rules can resolve.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Software.Auto
{
    /// <summary>
    /// Rule that checks if all rules have been done
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = RuleTypes.Auto;
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Both checks must pass; the order in which the two rules finished does not matter.
            if (!IsDone<CreateArticleAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetConfigurationIncompleteAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
