/*
 * Gate rule for SentronPac auto processing: it fires only after the base check passes and each of
 * four prerequisite rules reports done, and Then records this rule itself as done so later rules
 * can wait on it.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.SentronPac.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = RuleTypes.Auto;
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        /// <summary>
        /// The checks run in order and stop at the first unfinished prerequisite, so a new auto
        /// rule joins this chain only by adding another IsDone check here.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<ArticleInWrongDeviceTypeRule>())
            {
                return false;
            }

            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetRackInfoAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetSlotsToModulesAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
