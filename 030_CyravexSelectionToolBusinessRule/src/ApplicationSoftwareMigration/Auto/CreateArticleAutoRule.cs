/*
 * Limits the inherited article-creation rule to devices whose DeviceTypeId is exactly
 * "ApplicationSoftwareMigration". After the inherited Then runs, it marks itself done, which the
 * ApplicationSoftwareMigration AllAutoRulesCompletedRule requires before it can pass.
 */
namespace Cyravex.SelectionTool.Business.Rules.ApplicationSoftwareMigration.Auto
{
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class CreateArticleAutoRule : BaseCreateArticleAutoRule
    {
        public override void Then()
        {
            base.Then();
            this.MarkAsDone<CreateArticleAutoRule>();
        }

        public override bool When()
        {
            // Auszuführen nur für "ApplicationSoftwareMigration"
            return base.When() && this.IterateDevices(d => "ApplicationSoftwareMigration" == d.DeviceTypeId);
        }
    }
}
