/*
 * Runs the inherited article-property auto rule for ET200_ISP devices only and marks this ISP type
 * done after Then. It shares its name with the ECOPN rule but lives in the ISP namespace, so
 * IsDone checks resolve separately.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<SetArticlePropertiesAutoRule>();
        }
    }
}
