/*
 * Adds or removes the KinPlus software accessory on each plugged CPU so that it matches whether
 * the device both has a KinPlus technology selected and is capable of kinematics beyond four
 * dimensions. Execute gathers the result sets for motion-control devices and narrows the
 * extended-technology results with KinPlusHelper, keeping them in a list. For each CPU-plugged
 * result, it then compares that required state with the accessory results.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Helper;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Enforcers
{
    internal class CpuRequiresKinPlusSoftwareEnforcer : IEnforcer
    {
        private const string KinPlusSoftwareArticleNumber = "6ES7823-0KE01-1AA0";

        public string OldRuleId => null;
        public PriorityGroup PriorityGroup => PriorityGroups.Accessory;
        public void Execute(IReadOnlyResultList results, Business.SelectionTool.Model.ISolutionGraph graph)
        {
            var kinPlusSoftwareConfiguredResults = results.Of<KinPlusSoftwareConfiguredResult>().In<IMotionControlDevice>();
            var cpuPluggedResults = results.Of<CpuPluggedResult>().In<IMotionControlDevice>();
            var cpuKinematicMoreThan4DResult = results
                .Of<ExtendedTechnologyObjectConfiguredResult>()
                .In<IMotionControlDevice>()
                .Where(KinPlusHelper.IsKinPlusTechnologySelected)
                .ToList();
            var cpuIsKinematicMoreThan4DCapableResults = results.Of<CpuIsKinematicMoreThan4DCapableResult>().In<IMotionControlDevice>();


            foreach (var result in cpuPluggedResults)
            {
                var technologyResult =
                    cpuKinematicMoreThan4DResult.FirstOrDefault(r => r.Device.Equals(result.Device));
                var capabilityResult =
                    cpuIsKinematicMoreThan4DCapableResults.FirstOrDefault(r => r.AssociatedObject.Equals(result.Device));
                // This flag requires both a KinPlus technology result and a capability result.
                // Either one alone gives false, which also removes an accessory that is already
                // present.
                var isKinematicMoreThan4DCapable = technologyResult != null && capabilityResult != null;

                // True if any KinPlus software result exists for this device; only presence is
                // checked.
                var kinPlusSoftwareConfiguredResult = kinPlusSoftwareConfiguredResults.Any(r => 
                    r.Device.Equals(result.Device)
                );

                // The accessory is added when required and absent and removed when present but not
                // required; when both states agree, nothing changes.
                if (isKinematicMoreThan4DCapable && !kinPlusSoftwareConfiguredResult)
                {
                    var device = result.Device;
                    device.Cpu.AddAccessory(KinPlusSoftwareArticleNumber);
                }

                if (!isKinematicMoreThan4DCapable && kinPlusSoftwareConfiguredResult)
                {
                    var device = result.Device;
                    device.Cpu.RemoveAccessory(KinPlusSoftwareArticleNumber);
                }
            }
        }
    }
}
