/*
 * Decides when the S7-1500 software controller auto rules count as finished. When needs the base
 * check and pass facts for SetUserSelectionsAutoRule, CreateArticleAutoRule and SetIpcPackageMlfb,
 * in that order, stopping at the first one missing. Then inserts this rule's own pass fact for
 * rules that depend on it.
 */
using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto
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

            // Each check depends on the IRulePassedFact type argument, not the local variable's
            // name; here the fact checked is SetUserSelectionsAutoRule's.
            var createArticleAutoRuleFact = FactLocator.Resolve<IRulePassedFact<SetUserSelectionsAutoRule>>(this).FirstOrDefault();
            if (createArticleAutoRuleFact == null)
            {
                return false;
            }

            var forbiddenArticleAutoRuleFact = FactLocator.Resolve<IRulePassedFact<CreateArticleAutoRule>>(this).FirstOrDefault();
            if (forbiddenArticleAutoRuleFact == null)
            {
                return false;
            }
            
            // The fact looked up is IRulePassedFact<SetIpcPackageMlfb>. That rule signals
            // completion through MarkAsDone rather than a direct Insert.
            var activateAutomationObjectAutoRuleFact = FactLocator.Resolve<IRulePassedFact<SetIpcPackageMlfb>>(this).FirstOrDefault();
            if (activateAutomationObjectAutoRuleFact == null)
            {
                return false;
            }

            return true;
        }
    }
}
