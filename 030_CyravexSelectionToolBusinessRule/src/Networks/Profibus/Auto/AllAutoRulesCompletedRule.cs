/*
 * Acts as a gate that fires only when both Profibus auto rules have been marked done. Then it
 * inserts a RulePassedFact for itself, and ProfibusBaseRule waits on IsDone of this rule before
 * any Profibus check runs.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Fact = Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto
{
    /// <summary>
    /// Alle Auto Netzwerkregeln wurden ausgewertet.
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            // The fact is inserted only in Then, so completion is recorded only after When has
            // accepted both auto rules.
            FactLocator.Insert(new Fact.RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        /// <summary>
        /// When.
        /// </summary>
        /// <returns>The bool.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // DefaultAddressAutoRule marks itself done only after DefaultRunningModeAutoRule is
            // done, but both checks keep the gate explicit.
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
