/*
 * Runs the inherited article-creation auto rule for MigrationConsultingSupport devices. It then
 * marks itself done, which AllAutoRulesCompletedRule checks for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.MigrationConsultingSupport.Auto
{
    public class CreateArticleAutoRule : BaseCreateArticleAutoRule
    {
        public override void Then()
        {
            base.Then();
            // This call comes after base.Then, so the mark follows article creation.
            MarkAsDone<CreateArticleAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "MigrationConsultingSupport" == d.DeviceTypeId);
        }
    }
}
