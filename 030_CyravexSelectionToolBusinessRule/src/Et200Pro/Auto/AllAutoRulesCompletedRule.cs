/*
 * Acts as a gate over the automatic ET200 PRO rules. When succeeds only if the base check passes
 * and a passed fact exists for each of eight named rules. Then records a passed fact of its own.
 * Each of the rules shown here that feeds this gate inserts its fact at the end of its Then, so
 * this rule can fire only after they have all run. The checks run in a fixed order and stop at the
 * first missing fact.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    /// <summary>
    /// Rule that checks condition for other rules
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AllAutoRulesCompletedRule()
        {
            // Same rule type value that the other automatic rules in this folder assign in their
            // constructors.
            RuleType = "Auto";
        }

        /// <summary>
        /// insert fact and call base Then
        /// </summary>
        public override void Then()
        {
            base.Then();

            // Stored as a fact so that other rules can test for completion with the same Resolve
            // lookup this rule uses in When.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        /// <summary>
        /// When function
        /// </summary>
        /// <returns>Returns true if some condition was fullfilled, else returns false</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Resolve can return several facts, but only whether at least one exists matters here.
            // A rule that passed twice counts the same as one that passed once.
            if (FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<ImWithCpuChSlotNamesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAndHeightAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<AddPlugForDirectConnectionAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<DisableSizerCpuSlotAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            return true;
        }
    }
}
