/*
 * Applies the base class's article-property logic to ET200_S devices only, then records that the
 * rule passed. It narrows the base When check to the ET200_S device type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();
        FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
    }
}
