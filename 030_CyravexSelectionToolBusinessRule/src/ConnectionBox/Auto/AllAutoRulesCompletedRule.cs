/*
 * Closes the automatic phase for the connection box. It fires once its 24 V DC network-interface
 * rule has marked itself done, then marks itself done for rules gated on the phase.
 */
using System.Diagnostics;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ConnectionBox.Auto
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

            // Until that mark exists this rule does not fire, which orders it after interface
            // creation.
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
                return false;

            return true;
        }
        #endregion
    }
}
