/*
 * Auto-type rule that succeeds once any passed fact for CreateArticleAutoRule exists, and on
 * success records its own passed fact so that later rules can see it ran. When checks the base
 * conditions first, and Then runs the base behaviour before inserting the fact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Rs485isCoupler.Auto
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
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IEnumerable<IRulePassedFact<CreateArticleAutoRule>> createArticleAutoRulePassedFacts = FactLocator.Resolve<IRulePassedFact<CreateArticleAutoRule>>(this);

            // An empty sequence gives default, so no CreateArticleAutoRule pass means this rule
            // does not fire.
            if (createArticleAutoRulePassedFacts.FirstOrDefault() == default)
            {
                return false;
            }

            return true;
        }
    }
}
