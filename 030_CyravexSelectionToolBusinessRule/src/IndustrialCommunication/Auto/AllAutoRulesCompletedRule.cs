/*
 * Gates the IndustrialCommunication auto phase. When succeeds only after passed facts exist for
 * the wrong-device-type, defined-network-components, missing-rack and dummy-module rules, and
 * after CreateRemoteNetworkDeviceDc24VoltNetworkInterfaceAutoRule has been marked done. Then
 * publishes this rule's own passed fact so that later rules can test for it.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;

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

        if (FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() == null)
            return false;

        if (FactLocator.Resolve<IRulePassedFact<DefinedNetworkComponentsAutoRule>>(this).FirstOrDefault() == null)
            return false;

        if (FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() == null)
            return false;

        if (FactLocator.Resolve<IRulePassedFact<RemoveDummyModuleRule>>(this).FirstOrDefault() == null)
            return false;

        // This rule is checked through IsDone rather than a passed fact, because it records
        // completion with MarkAsDone and not with an inserted fact.
        if (!IsDone<CreateRemoteNetworkDeviceDc24VoltNetworkInterfaceAutoRule>())
            return false;

        return true;
    }
}
