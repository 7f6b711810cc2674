/*
 * Acts as a gate that holds until thirteen other rules each have a RulePassedFact in the
 * FactLocator. When that happens, it inserts its own RulePassedFact<AllAutoRulesCompletedRule>.
 * When checks the facts one by one and returns false at the first missing one, so the order of the
 * checks does not change the result. Making another rule a prerequisite means adding one more
 * Resolve check of the same shape.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{

    public class AllAutoRulesCompletedRule : BaseRule
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AllAutoRulesCompletedRule()
        {
            this.RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            // Inserted through the same FactLocator the checks in When read from, attributed to
            // this rule.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Each check needs only one fact of the type; duplicates make no difference.
            if (FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<ModuleInWrongSlotRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<Is32ModulesAllowedAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<ChangeSlotCountByImAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<RenameSlotsByImAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<ChangeSlotZeroVisibilityAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<ChangeSlotsByActiveBackplaneBusAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault() == null)
                return false;

            // Satisfied only if a RulePassedFact for AddPlugForDirectConnectionAutoRule is in the
            // store.
            if (FactLocator.Resolve<IRulePassedFact<AddPlugForDirectConnectionAutoRule>>(this).FirstOrDefault() == null)
                return false;

            return true;
        }
    }
}
