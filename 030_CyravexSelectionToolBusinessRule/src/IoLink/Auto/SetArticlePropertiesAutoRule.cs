/*
 * Applies the shared article-properties auto rule to IoLink devices only: When() adds the IoLink
 * filter after the base check, and Then() runs the base work and marks this rule done.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto
{
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override void Then()
        {
            base.Then();
            MarkAsDone<SetArticlePropertiesAutoRule>();            
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "IoLink" == d.DeviceTypeId);
        }
    }
}
