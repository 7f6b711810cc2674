/*
 * Closes the automatic phase for Compact RTU devices. It matches only after CreateArticleAutoRule
 * has marked itself done, and then records its own completion so that rules gated on it can run.
 */
using System.Diagnostics;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.CompactRtu.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        #region Public Constructors

        [DebuggerNonUserCode]
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }
        #endregion

        #region Public Instance Methods

        public override void Then()
        {
            base.Then();
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            // Without this gate the phase could be reported complete before the base article was
            // added to each device.
            if (!IsDone<CreateArticleAutoRule>())
                return false;

            return true;
        }
        #endregion
    }
}
