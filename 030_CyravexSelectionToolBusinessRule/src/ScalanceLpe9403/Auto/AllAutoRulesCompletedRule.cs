/*
 * Gate rule for the ScalanceLpe9403 auto rules. When holds only after both
 * CreateScalanceLpe9403Dc24VoltNetworkInterfaceAutoRule and SetRackInfoAutoRule are marked done.
 * Then marks this rule done in turn.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public class AllAutoRulesCompletedRule : BaseRule {
    public AllAutoRulesCompletedRule() {
        RuleType = "Auto";
    }

    public override void Then() {
        base.Then();
        MarkAsDone<AllAutoRulesCompletedRule>();
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        if (!IsDone<CreateScalanceLpe9403Dc24VoltNetworkInterfaceAutoRule>()) {
            return false;
        }

        if (!IsDone<SetRackInfoAutoRule>()) {
            return false;
        }

        return true;
    }
}
