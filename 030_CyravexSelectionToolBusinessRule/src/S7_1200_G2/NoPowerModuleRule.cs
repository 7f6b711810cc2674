/*
 * Limits the inherited missing-power-module check to S7_1200_G2 devices. It runs only after
 * AllAutoRulesCompletedRule has inserted its pass fact, and its violations can be acknowledged.
 */
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

///<inheritdoc/>
public class NoPowerModuleRule : BaseNoPowerModuleRule, IAcknowledgeableRule
{
    public override bool When()
    {
        var allAutoRulesCompletedCompletedRules =
            FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);

        return base.When() && allAutoRulesCompletedCompletedRules.Any() &&
               IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }
}
