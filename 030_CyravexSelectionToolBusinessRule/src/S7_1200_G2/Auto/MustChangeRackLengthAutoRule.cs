/*
 * Limits the inherited rack-length auto rule to S7_1200_G2 devices. After the base Then, it
 * inserts the pass fact that AllAutoRulesCompletedRule checks before it fires.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

///<inheritdoc/>
public class MustChangeRackLengthAutoRule : BaseMustChangedRackLengthAutoRule
{
    public MustChangeRackLengthAutoRule()
    {
        RuleType = "Auto";
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<MustChangeRackLengthAutoRule>(), this);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200_G2");
    }
}
