/*
 * Ends the automatic phase for Comfort Panel starter kits. It fires as soon as the base conditions
 * hold and then records itself done, so that later rules can wait on that mark.
 */
using System.Diagnostics;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ComfortPanel_StarterKits.Auto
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
            // ProductAvailabilityInfoRule checks IsDone for this type, so this mark is what lets
            // that rule match devices.
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            return true;
        }
        #endregion
    }
}
