/*
 * Runs the inherited configuration-incomplete auto rule for MigrationConsultingSupport devices.
 * OnDeviceSelected queues each selected device graph for the base Then. The rule then marks itself
 * done, which AllAutoRulesCompletedRule also checks for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.MigrationConsultingSupport.Auto
{
    public class SetConfigurationIncompleteAutoRule : BaseSetConfigurationIncompleteAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();
            // The mark is made only after base.Then has processed the queued graphs.
            MarkAsDone<SetConfigurationIncompleteAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "MigrationConsultingSupport" == d.DeviceTypeId);
        }
    }
}
