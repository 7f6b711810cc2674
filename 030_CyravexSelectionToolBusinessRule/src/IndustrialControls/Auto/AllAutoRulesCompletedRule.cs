/*
 * Gates the IndustrialControls auto phase. When succeeds only once passed facts exist for the
 * missing-rack, rack-order, rack-length and device-property rules, and Then inserts this rule's
 * own passed fact so dependent rules can test for it.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto;

public class AllAutoRulesCompletedRule : BaseRule
{
    public AllAutoRulesCompletedRule() : base()
    {
        RuleType = "Auto";
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    public override bool When()
    {
        if (!base.When()) return false;

        // Any() on the resolved facts means one inserted fact per rule is enough.
        if (!FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).Any())
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<DisableRackOrderAutoRule>>(this).Any())
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<AdjustRackLengthAutoRule>>(this).Any())
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).Any())
            return false;

        return true;
    }
}
