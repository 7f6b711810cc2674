/*
 * Gate rule for the ScalanceX000 auto chain. When passes only once
 * CreateDc24VoltNetworkInterfaceAutoRule in this namespace has been marked done, and Then marks
 * this rule done as well.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX000.Auto;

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

        if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>()) {
            return false;
        }

        return true;
    }
}
