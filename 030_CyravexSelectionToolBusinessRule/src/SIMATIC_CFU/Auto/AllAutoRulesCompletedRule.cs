using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.SIMATIC_CFU.Auto;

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
            // Marking done after base.Then lets rules gated on this fact see it only once the base
            // work has run.
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        /// <summary>
        /// Matches when base rule is valid and the NotExistsRackAutoRule fact is present
        /// </summary>
        /// <returns>True if fact with marked done Fact of NotExistsRackAutoRule exists</returns>
        public override bool When()
        {
            // Fires only after NotExistsRackAutoRule has marked itself done.
            return base.When() && IsDone<NotExistsRackAutoRule>();
        }
}
