/*
 * Gate for the Tim auto rules. When passes once CreateTim1531Dc24VoltNetworkInterfaceAutoRule has
 * marked itself done. Then inserts a RulePassedFact for this class that other rules can resolve.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Tim.Auto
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

            // This is the only auto rule the Tim gate waits for.
            if (!IsDone<CreateTim1531Dc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
