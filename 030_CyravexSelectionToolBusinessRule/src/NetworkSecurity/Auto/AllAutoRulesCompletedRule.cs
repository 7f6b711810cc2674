/*
 * Gates the end of the automatic network security rules: When holds only after base.When passes
 * and the done markers of all four prerequisite rules are present, checked in a fixed order that
 * stops at the first missing one, and Then sets this rule's own done marker.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto;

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

        if (!IsDone<ArticleInWrongDeviceTypeRule>())
        {
            return false;
        }

        if (!IsDone<NotExistsRackAutoRule>())
        {
            return false;
        }

        if (!IsDone<SetRackInfoAutoRule>())
        {
            return false;
        }

        if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
        {
            return false;
        }

        return true;
    }
}
