/*
 * Feeds the inherited wrong-slot check with the Powermodule group and a single allowed slot,
 * position 0. It applies to S7_1200_G2 devices once AllAutoRulesCompletedRule has inserted its
 * pass fact.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

public class PmInWrongSlotRule : BaseModuleInWrongSlotRule
{
    private const int PmSlot = 0;

    protected override IEnumerable<int> AllowedSlots()
    {
        // A one-element sequence: power modules are accepted only at slot 0.
        return PmSlot.Yield();
    }

    protected override string ArticleGroupOfModule()
    {
        return "Powermodule";
    }

    public override bool When()
    {
        var allAutoRulesCompletedCompletedRules =
            FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);
        return base.When() && allAutoRulesCompletedCompletedRules.Any() &&
               IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }
}
