/*
 * Binds SetRackInfoAutoRuleBase to the Industrial_IoT_Gateways_Devices device type. After the base
 * Then runs, it inserts a passed fact for this rule.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase {
    public SetRackInfoAutoRule() : base("Industrial_IoT_Gateways_Devices") {
    }

    public override void Then() {
        base.Then();
        FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
    }
}
