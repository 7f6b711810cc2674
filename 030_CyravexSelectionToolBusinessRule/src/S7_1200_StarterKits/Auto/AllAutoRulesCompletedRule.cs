/*
 * Auto rule whose Then inserts a passed fact for itself. ProductAvailabilityInfoRule in the
 * starter-kit namespace waits for that fact before it runs.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_StarterKits.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            this.RuleType = Rule.RuleTypes.Auto;
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // There is no condition beyond base.When, so this rule is ready whenever the base
            // allows.
            return true;
        }
    }
}
