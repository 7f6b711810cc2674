/*
 * Acts as the completion marker for the ET200_ISP auto rules. When holds until each of nine listed
 * rules reports done, and Then only marks this rule itself done, so one IsDone check on it covers
 * all nine.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            this.RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // The checks run in sequence and stop at the first rule not yet done; their order
            // doesn't change the result.
            if (!IsDone<ArticleInWrongDeviceTypeRule>())
                return false;

            if (!IsDone<AdaptDoRelayModuleAutoRule>())
                return false;

            if (!IsDone<AdaptTerminalModulesAutoRule>())
                return false;

            if (!IsDone<MustChangedRackLengthAutoRule>())
                return false;

            if (!IsDone<InterfaceModuleAccessoriesAutoRule>())
            {
                return false;
            }

            if (!IsDone<PowerSupplyAccessoriesAutoRule>())
                return false;

            if (!IsDone<SetArticlePropertiesAutoRule>())
                return false;

            if (!IsDone<SetDevicePropertiesAutoRule>())
                return false;

            if (!IsDone<SetSimaticSiplusCatalogRule>())
                return false;

            return true;
        }
    }
}
