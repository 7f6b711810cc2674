/*
 * Runs the shared article-properties auto rule for ET200_PRO devices and, after the base action,
 * inserts a RulePassedFact for this rule.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto;

public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();
        FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
    }
}
