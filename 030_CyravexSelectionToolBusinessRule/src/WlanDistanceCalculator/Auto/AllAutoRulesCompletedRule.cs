/*
 * Gate for the WLAN distance calculator auto rules. Unlike the other gates, it checks for a
 * RulePassedFact inserted by RemoveOldWlanDistanceCalculationAutoRule rather than an IsDone flag.
 * Then publishes its own passed fact.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator.Auto
{
    /// <summary>
    /// Rule that checks if all auto rules have been completed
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

            // FirstOrDefault returns null when no passed fact has been inserted yet, so the gate
            // stays closed.
            if (FactLocator.Resolve<IRulePassedFact<RemoveOldWlanDistanceCalculationAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            return true;
        }
    }
}
