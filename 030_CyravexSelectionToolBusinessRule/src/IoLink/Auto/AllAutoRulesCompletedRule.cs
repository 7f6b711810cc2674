/*
 * Gates the end of the IoLink auto phase. When succeeds only if the base check passes and each of
 * six named auto rules reports done through IsDone. Then records this rule as done in turn, so
 * other rules can test for it the same way.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto;

public class AllAutoRulesCompletedRule : BaseRule
{
    public AllAutoRulesCompletedRule()
    {
        RuleType = "Auto";
    }

    public override void Then()
    {
        base.Then();

        MarkAsDone<AllAutoRulesCompletedRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The checks run in this order and stop at the first rule that is not yet done.
        if (!IsDone<NotExistsRackAutoRule>())
        {
            return false;
        }

        if (!IsDone<SetArticlePropertiesAutoRule>())
        {
            return false;
        }

        if (!IsDone<SetDevicePropertiesAutoRule>())
        {
            return false;
        }

        if (!IsDone<ChangeSlotCountByFirstModuleAutoRule>())
        {
            return false;
        }

        if (!IsDone<CreateNetworkAndConnectModuleAutoRule>())
        {
            return false;
        }

        if (!IsDone<ChangeDeviceNameAutoRule>())
        {
            return false;
        }

        return true;
    }
}
