/*
 * Runs the inherited article-property auto rule for ET200_ECOPN devices only. It marks itself done
 * after Then, which the ECOPN AllAutoRulesCompletedRule waits for.
 */
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto
{
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ECOPN" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<SetArticlePropertiesAutoRule>();
        }
    }
}
