/*
 * Closes the automatic phase for the compact switch module. It fires once its 24 V DC
 * network-interface rule has marked itself done, then marks itself done so rules gated on the
 * phase can proceed.
 */
using System.Diagnostics;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.CompactSwitchModule.Auto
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

            // Until that mark exists this rule does not fire, which keeps it ordered after
            // interface creation.
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
                return false;

            return true;
        }
        #endregion
    }
}
