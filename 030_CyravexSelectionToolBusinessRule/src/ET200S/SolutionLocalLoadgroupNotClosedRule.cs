/*
 * Warns for a failsafe ET200_S device that is not ProfiSafe when a solution-local load group is
 * left open. A group is open when its supplying module is not a PowermodulePmdFX1 and none of its
 * modules is a PowermoduleConnectionPmx. The device's load-group fact is resolved through
 * FactLocator, and the groups are checked in order. Being a warning, the rule does not retract the
 * device or graph, and it stops after the first open group.
 */
using ArticleGroupId = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class SolutionLocalLoadgroupNotClosedRule : BaseDeviceRuleEt200S
    {
        public SolutionLocalLoadgroupNotClosedRule() => RuleType = "Warning";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {

            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Both guards must pass: Failsafe must be truthy, and FailsafeType must not be
            // ProfiSafe.
            if (((KeyValueContainer<string, object>)device)["Failsafe"].IsFalsy())
            {
                return;
            }

            string failsafeType = device["FailsafeType"] as string;
            if (DeviceProperties.Values.FailsafeType.ProfiSafe == failsafeType)
            {
                return;
            }
            // FirstOrDefault lets a missing fact end the check quietly.
            var loadGroupFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
            if (loadGroupFact == null)
            {
                return;
            }
            if (!loadGroupFact.LoadGroupsSolutionLocal.Any())
            {
                return;
            }

            foreach (var group in loadGroupFact.LoadGroupsSolutionLocal)
            {
                Module moduleWithSupply = group.ModuleWithSupply;
                // A group without a supplying module cannot be judged, so it is skipped.
                if (null == moduleWithSupply)
                {
                    continue;
                }

                // Any one PMX connection module in the group closes it, so only the first one
                // found is needed.
                var moduleClosingLoadgroup = group.Modules.FirstOrDefault(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleGroupId.PowermoduleConnectionPmx));
                
                // For example, a group supplied by a PmdFX1 with no PMX passes, and a group with
                // another supply and a PMX passes. A group with another supply and no PMX raises
                // the warning.
                if (!ProductService.IsMemberOfArticleGroup(moduleWithSupply.Mlfb, ArticleGroupId.PowermodulePmdFX1) &&
                    null == moduleClosingLoadgroup)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    // The return means at most one warning per call.
                    return;
                }
            }
        }
        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
