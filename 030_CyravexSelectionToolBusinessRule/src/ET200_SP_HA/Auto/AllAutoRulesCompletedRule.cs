/*
 * Acts as a gate for the other rules. When succeeds only once the base check passes and all six
 * listed auto rules are marked done. Then marks this rule done, so other rules can wait on it
 * through IsDone.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

public class AllAutoRulesCompletedRule : BaseRule
{
    public AllAutoRulesCompletedRule()
    {
        RuleType = RuleTypes.Auto;
    }

    public override void Then()
    {
        base.Then();
        MarkAsDone<AllAutoRulesCompletedRule>();
    }

    public override bool When()
    {
        if (!base.When()) return false;
        if (!IsDone<NotExistsRackAutoRule>()) return false;
        if (!IsDone<MustChangedRackLengthAutoRule>()) return false;
        if (!IsDone<SetDevicePropertiesAutoRule>()) return false;
        if (!IsDone<SetArticlePropertiesAutoRule>()) return false;
        if (!IsDone<CreatePeripheryCarrierModuleAutoRule>()) return false;
        if (!IsDone<SetSlotsForModuleAutoRule>()) return false;
        return true;
    }
}
