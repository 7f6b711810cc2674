/*
 * Acts as a gate that succeeds only once ten other rules have each inserted their RulePassedFact
 * into the FactLocator. When checks for those facts one at a time and returns false at the first
 * one that is missing, so it only passes after every listed rule has run its Then. Then records a
 * passed fact of this rule's own, so later rules can wait on this gate the same way.
 */
namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using System.Linq;
    using Cyravex.Rule.Fact;
    using Base;
    using GeneralInitial;

    /// <summary>
    /// Rule that shows if all auto rules were completed
    /// </summary>
	public class AllAutoRulesCompletedRule : BaseRule
    {
        /// <summary>
        /// Base constructor
        /// </summary>
        public AllAutoRulesCompletedRule()
        {
            // Uses the same "Auto" rule type string that the other rules in this namespace set in
            // their constructors.
            this.RuleType = "Auto";
        }

        /// <summary>
        /// Then method
        /// </summary>
        public override void Then()
        {
            base.Then();

            // Publishes completion in the same form that this rule's When looks for, a
            // RulePassedFact keyed by the rule's own type.
            this.FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

		/// <summary>
		/// When method.
		/// </summary>
		/// <returns>True or false</returns>
		public override bool When()
        {
            // If the base condition fails, no fact lookups are made.
            if (!base.When())
            {
                return false;
            }

			// Resolve returns a sequence of facts, so FirstOrDefault yields null when no fact of
			// that type has been inserted yet. Each check returns false on its own, so the order
			// of the checks only decides which lookup stops the evaluation first.
			if (this.FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }
			
            if (this.FactLocator.Resolve<IRulePassedFact<CleanSlotVisibilityAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<MoveAllRightModulesAfter2SlotModuleAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<FrontConnectorCountChangeAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<HighCpus2SynchModulesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<SetRackInfoAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<SetSlotsForModuleAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            // This is the last of the ten required facts.
            if (this.FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            // Reached only when all ten listed rules have inserted their passed fact.
            return true;
        }
    }
}
