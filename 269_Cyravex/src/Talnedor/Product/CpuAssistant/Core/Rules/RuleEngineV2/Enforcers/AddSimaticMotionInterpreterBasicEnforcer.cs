/*
 * Reconciles the motion interpreter basic software accessory on each plugged CPU with the
 * configuration results. Execute collects four result sets limited to motion-control devices. For
 * every CPU-plugged result, it decides whether the software is required and whether it is already
 * present as an accessory. The software is required only when the same device has both a
 * motion-interpreter result and an extended-motion-control result. The accessory is added when
 * required and missing, removed when present but not required, and otherwise left alone, so once
 * the two agree, repeated runs change nothing. Devices without a CPU-plugged result are not
 * touched.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Enforcers
{
    public sealed class AddSimaticMotionInterpreterBasicEnforcer : IEnforcer
    {
        /// <summary>
        /// The same article number is used to add and to remove the accessory, so both operations
        /// refer to the same item.
        /// </summary>
        private const string MotionInterpreterBasicSoftwareArticleNumber = "6ES7823-0SJ00-1AA0";

        public string OldRuleId => null;
        public PriorityGroup PriorityGroup => PriorityGroups.Accessory;
        public void Execute(IReadOnlyResultList results, Business.SelectionTool.Model.ISolutionGraph graph)
        {
            var motionInterpreterConfiguredResults = results.Of<HasMotionInterpretersResult>().In<IMotionControlDevice>();

            var cpuPluggedResults = results.Of<CpuPluggedResult>().In<IMotionControlDevice>();
            var extendedMotionControlEnabledResults = results.Of<ExtendedMotionControlEnabledResult>().In<IMotionControlDevice>();
            var motionInterpreterBasicSoftwareAddedResults = results.Of<HasMotionInterpreterBasicSoftwareAsAccessoryResult>().In<IMotionControlDevice>();

            foreach (var cpuPluggedResult in cpuPluggedResults)
            {
                var shouldHaveMotionInterpreterSoftware = ShouldHaveMotionInterpreterSoftware(motionInterpreterConfiguredResults, cpuPluggedResult, extendedMotionControlEnabledResults);
                var motionInterpreterSoftware = HasMotionInterpreterSoftware(motionInterpreterBasicSoftwareAddedResults,
                    cpuPluggedResult);

                // The add and remove conditions are exact negations of each other, so at most one
                // branch runs; when the flags agree, neither runs.
                if (shouldHaveMotionInterpreterSoftware && !motionInterpreterSoftware)
                {
                    var device = cpuPluggedResult.Device;
                    device.Cpu.AddAccessory(MotionInterpreterBasicSoftwareArticleNumber);
                }

                if (!shouldHaveMotionInterpreterSoftware && motionInterpreterSoftware)
                {
                    var device = cpuPluggedResult.Device;
                    device.Cpu.RemoveAccessory(MotionInterpreterBasicSoftwareArticleNumber);
                }
            }
        }

        /// <summary>
        /// Presence is decided by device equality alone. The list passed in holds accessory
        /// results, despite the parameter name.
        /// </summary>
        private static bool HasMotionInterpreterSoftware(IEnumerable<HasMotionInterpreterBasicSoftwareAsAccessoryResult> motionInterpreterConfiguredResults, CpuPluggedResult cpuPluggedResult)
        {
            return motionInterpreterConfiguredResults.Any(r => 
                r.Device.Equals(cpuPluggedResult.Device)
            );
        }

        /// <summary>
        /// Both conditions must hold. An extended-motion-control result without a
        /// motion-interpreter result, or the reverse, counts as not required and leads to removal
        /// of an existing accessory.
        /// </summary>
        private static bool ShouldHaveMotionInterpreterSoftware(IEnumerable<HasMotionInterpretersResult> motionInterpretersResults, CpuPluggedResult cpuPluggedResult, IEnumerable<ExtendedMotionControlEnabledResult> extendedMotionControlEnabledResults)
        {
            return HasMotionInterpreterConfigured(motionInterpretersResults, cpuPluggedResult) && HasExtendedMotionControlActive(extendedMotionControlEnabledResults, cpuPluggedResult);
        }

        private static bool HasExtendedMotionControlActive(IEnumerable<ExtendedMotionControlEnabledResult> extendedMotionControlEnabledResults, CpuPluggedResult cpuPluggedResult)
        {
            // Only whether a result for the same device exists matters; its content is not read.
            var extendedMotionControlEnabledResult = extendedMotionControlEnabledResults.FirstOrDefault(r=> r.Device.Equals(cpuPluggedResult.Device));
            return extendedMotionControlEnabledResult != null;
        }

        private static bool HasMotionInterpreterConfigured(IEnumerable<HasMotionInterpretersResult> motionInterpretersResults, CpuPluggedResult cpuPluggedResult)
        {
            // Presence alone counts here as well; FirstOrDefault with a null check gives the same
            // answer as Any.
            var motionInterpretersResult = motionInterpretersResults.FirstOrDefault(r => r.Device.Equals(cpuPluggedResult.Device));
            return motionInterpretersResult != null;
        }
    }
}
