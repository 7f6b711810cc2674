/*
 * Limits the inherited article-property auto rule to S7_1200_G2 devices; after the base Then, it
 * calls MarkAsDone with its own type.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

///<inheritdoc/>
public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
{
    public override void Then()
    {
        base.Then();
        MarkAsDone<SetArticlePropertiesAutoRule>();
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200_G2");
    }
}
