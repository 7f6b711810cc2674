/*
 * Gate for the WirelessLan auto rules. When passes once IsDone reports
 * AddPhysicalConnectionAutoRule as done. Then inserts a RulePassedFact for this class that other
 * rules can resolve.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.TransmissionMediums.WirelessLan.Auto
{
    /// <summary>
    /// Rule that checks if all Auto rules have been done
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

            // The only condition is the IsDone state of that one rule.
            if (!IsDone<AddPhysicalConnectionAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
