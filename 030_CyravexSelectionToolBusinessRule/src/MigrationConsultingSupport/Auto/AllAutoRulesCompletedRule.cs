/*
 * Auto rule that inserts a passed fact for itself. It fires only after passed facts exist for both
 * CreateArticleAutoRule and SetConfigurationIncompleteAutoRule, so it marks the point at which
 * both auto rules have completed.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.MigrationConsultingSupport.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
            : base()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            // The fact is inserted after base.Then has run.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Either missing fact makes When return false, so the rule waits for both.
            if (FactLocator.Resolve<IRulePassedFact<CreateArticleAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<SetConfigurationIncompleteAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            return true;
        }
    }
}
