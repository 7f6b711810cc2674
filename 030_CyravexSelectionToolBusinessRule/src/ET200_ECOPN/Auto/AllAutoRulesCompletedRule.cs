/*
 * Marks the ET200_ECOPN auto phase as finished once four prerequisite auto rules are all done, so
 * the ECOPN check rules can wait for this single rule instead.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;


namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto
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

        /// <summary>
        /// Each prerequisite is checked in turn. The first one not yet marked done stops the rule.
        /// The order only decides which check short-circuits, not the result.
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

            if (!IsDone<SetArticlePropertiesAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetDevicePropertiesAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
