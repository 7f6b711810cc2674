/*
 * Zeroes the count of each extended technology configured on a motion-control device that has no
 * extended-motion-control-enabled result, running in the calculated device property priority
 * group.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Enforcers
{
    internal class NoExtendedTechnologyInStandardDeviceEnforcer : IEnforcer
    {
        public string OldRuleId => null;
        public PriorityGroup PriorityGroup => PriorityGroups.CalculatedDeviceProperty;
        public void Execute(IReadOnlyResultList results, Business.SelectionTool.Model.ISolutionGraph graph)
        {
            // The extended-motion-control check is repeated for each technology result, so a
            // device with several extended technologies is looked up once per technology and each
            // of its counts is set to zero.
            foreach (ExtendedTechnologyObjectConfiguredResult res in results.Of<ExtendedTechnologyObjectConfiguredResult>().In<IMotionControlDevice>().Where(res=> !IsExtendedMotionControlConfigured(res.Device, results))){
                res.Device.SetTechnologyCount(res.TechnologyName, 0);
            }
        }

        /// <summary>
        /// Any enabled result for the device counts; its content is not inspected.
        /// </summary>
        private static bool IsExtendedMotionControlConfigured(IMotionControlDevice device, IReadOnlyResultList results)
        {
            return results.Of<ExtendedMotionControlEnabledResult>().In<IMotionControlDevice>().For(device).Any();
        }
    }
}
