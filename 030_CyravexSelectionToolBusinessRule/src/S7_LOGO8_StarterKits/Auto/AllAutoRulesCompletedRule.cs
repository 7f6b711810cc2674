/*
 * Auto rule for the LOGO8 starter kits with no condition beyond the base When. Its Then inserts
 * the passed fact that ProductAvailabilityInfoRule needs before it can run.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8_StarterKits.Auto;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public class AllAutoRulesCompletedRule : BaseRule {
    public AllAutoRulesCompletedRule() {
        RuleType = "Auto";
    }

    public override void Then() {
        base.Then();
        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        return true;
    }
}
