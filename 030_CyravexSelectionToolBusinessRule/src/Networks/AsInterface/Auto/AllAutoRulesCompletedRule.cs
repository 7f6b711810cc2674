/*
 * Auto rule that matches once IsDone reports both DefaultAddressAutoRule and
 * DefaultRunningModeAutoRule, and whose Then inserts a RulePassedFact for itself.
 * AsInterfaceBaseRule waits on this rule before any AS-Interface error rule can match.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto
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

            // No network or port facts are inspected here; the rule depends only on the state of
            // the two other rules.
            if (!IsDone<DefaultAddressAutoRule>())
            {
                return false;
            }

            if (!IsDone<DefaultRunningModeAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
