using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SimaticRtls.Gateway.Auto
{
    /// <summary>
    /// Rule to mark all other rules of this module as done.
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllAutoRulesCompletedRule"/> class.
        /// </summary>
        public AllAutoRulesCompletedRule()
        {
            RuleType = Rule.RuleTypes.Auto;
        }

        /// <summary>
        /// Marks this rule as done
        /// </summary>
        public override void Then()
        {
            base.Then();
            // The done mark is set after base.Then so the module counts as completed only after
            // the base work.
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        /// <summary>
        /// Matches when base rule is valid and the CreateDc24VoltNetworkInterfaceAutoRule fact is present
        /// </summary>
        /// <returns>True if fact with marked done Fact of CreateDc24VoltNetworkInterfaceAutoRule exists</returns>
        public override bool When()
        {
            // Waits until the gateway's interface rule has marked itself done.
            return base.When() && IsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }
    }
}
