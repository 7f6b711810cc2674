/*
 * Runs the shared article-property auto rule from BaseSetArticlePropertiesAutoRule for S7-300
 * devices only. It then records its own passed fact, which AllAutoRulesCompletedRule waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "S7_300" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();
        FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
    }
}
