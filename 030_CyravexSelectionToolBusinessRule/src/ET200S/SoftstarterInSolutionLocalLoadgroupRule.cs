/*
 * Reports an error for an ET200_S device whose failsafe type is not ProfiSafe when a soft starter
 * plugged in its racks belongs to one of its solution-local load groups. Soft starters are
 * gathered by article group, the device's load-group fact is resolved through FactLocator, and
 * each solution-local group is intersected with the soft-starter list. The first overlap adds a
 * violation, retracts the device and graph, and stops.
 */
using ArticleGroupId = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class SoftstarterInSolutionLocalLoadgroupRule : BaseDeviceRuleEt200S
    {
        public SoftstarterInSolutionLocalLoadgroupRule() => RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {

            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            string failsafeType = device["FailsafeType"] as string;
            // ProfiSafe devices are left out, while every other FailsafeType value is checked.
            if (DeviceProperties.Values.FailsafeType.ProfiSafe == failsafeType)
            {
                return;
            }

            // Without any soft starter, the load-group fact is never resolved.
            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleGroupId.SoftStarter, deviceGraph, ProductService).ToList();
            if (!modules.Any())
            {
                return;
            }

            // FirstOrDefault lets a missing fact end the check quietly instead of throwing.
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
                // Any shared module is enough. The overlap is found by Intersect, which compares
                // Module instances by their default equality.
                if (group.Modules.Intersect(modules).Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    // The return keeps it to one violation per call.
                    return;
                }
            }
        }
        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
