/*
 * Closes the automatic phase for condition monitoring systems. Unlike the sibling completion
 * rules, it works through the fact store directly. When requires a passed fact for
 * NotExistsRackAutoRule, and Then inserts a passed fact for itself.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems.Auto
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
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            // Only the presence of a fact matters; the first resolved fact, if any, is not
            // inspected further.
            var notExistsRackAutoRuleFact = FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault();

            if (notExistsRackAutoRuleFact == null)
                return false;

            return true;
        }
        #endregion
    }
}
