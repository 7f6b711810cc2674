using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto
{
    /// <summary>
    /// Rule to check if all automatic rules are completed.
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AllAutoRulesCompletedRule"/> class.
        /// </summary>
        public AllAutoRulesCompletedRule() : base()
        {
            this.RuleType = Cyravex.Rule.RuleTypes.Auto;
        }
        #endregion
        #region methods

        /// <summary>
        /// Will be executed when the When() method returned true.
        /// </summary>
        public override void Then()
        {
            base.Then();

            // The fact this inserts is what the error and info rules wait for before they run.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the Then() method shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // All auto rules must be completed so that this rule can validate the result.
            object previousRuleResults = FactLocator.Resolve<IRulePassedFact<WrongRackAutoRule>>(this).FirstOrDefault();
            if (previousRuleResults is null)
            {
                return false;
            }
            previousRuleResults = FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault();
            if (previousRuleResults is null)
            {
                return false;
            }
            previousRuleResults = FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault();
            if (previousRuleResults is null)
            {
                return false;
            }
            previousRuleResults = FactLocator.Resolve<IRulePassedFact<SetMainArticleAutoRule>>(this).FirstOrDefault();
            if (previousRuleResults is null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
