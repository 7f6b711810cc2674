/*
 * Acts as a completion marker for the Sidoor auto rules. When holds only after base.When passes
 * and four named auto rules report IsDone. Then records this rule itself as done, so other code
 * can test one flag instead of four.
 */
using Cyravex.Base;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto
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

            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The checks stop at the first rule that is not yet done; their order does not change
            // the result.
            if (!IsDone<ResetSuccessorForEmptyComponentsAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetSchematicOneAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetComponentSlotsUsabilitiesAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetOrderPropertyOfPseudoArticleAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
