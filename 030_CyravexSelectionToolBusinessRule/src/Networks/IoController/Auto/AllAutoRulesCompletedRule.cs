/*
 * Marks the automatic IO-controller checks as finished: once the base conditions hold and
 * CheckIoControllerAutoRule is done, the rule inserts a passed fact for itself that other rules
 * can match on.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.IoController.Auto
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

            // Firing depends only on the completion state of CheckIoControllerAutoRule, not on
            // that rule's outcome.
            return IsDone<CheckIoControllerAutoRule>();
        }
    }
}
