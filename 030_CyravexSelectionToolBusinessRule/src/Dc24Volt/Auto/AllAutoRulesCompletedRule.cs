/*
 * Acts as a gate between the automatic 24 V DC rules and the rules that run after them. When
 * succeeds only once the base check passes and five named auto rules are each marked done. Then
 * marks this rule done, so later rules can wait on this one mark instead of listing every auto
 * rule.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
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
            this.MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Each check returns early, so the first auto rule not yet marked done keeps this rule
            // from firing. The order of the checks does not change the result.
            if (!this.IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
                return false;
            if (!this.IsDone<SetDefaultValuesAutoRule>())
                return false;
            if (!this.IsDone<UpdatePsPropertiesAutoRule>())
                return false;
            if (!this.IsDone<ChangeRedundancyModuleAutoRule>())
                return false;
            if (!this.IsDone<CalculateDc24VoltErrorStatusAutoRule>())
                return false;

            return true;
        }
    }
}
