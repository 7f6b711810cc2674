/*
 * Limits the inherited configuration-incomplete rule to "ApplicationSoftwareMigration" devices.
 * After the inherited Then runs, it marks itself done, which the ApplicationSoftwareMigration
 * AllAutoRulesCompletedRule requires before it can pass.
 */
namespace Cyravex.SelectionTool.Business.Rules.ApplicationSoftwareMigration.Auto
{
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class SetConfigurationIncompleteAutoRule : BaseSetConfigurationIncompleteAutoRule
    {
        public override void Then()
        {
            base.Then();
            this.MarkAsDone<SetConfigurationIncompleteAutoRule>();
        }

        public override bool When()
        {
            // The && short-circuits, so devices are iterated only when base.When() passes. The
            // string comparison is ordinal and case-sensitive.
            return base.When() && this.IterateDevices(d => "ApplicationSoftwareMigration" == d.DeviceTypeId);
        }
    }
}
