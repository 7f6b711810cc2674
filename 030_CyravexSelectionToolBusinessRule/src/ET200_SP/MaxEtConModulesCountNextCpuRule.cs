/*
 * Limits how many communication-type modules an ET200_SP device may have right after its CPU.
 * OnDeviceSelected finds the slot of the first plugged module in article group "Cpu".
 * GetEtConModulesCountNextCpu then walks the four slot positions that follow it in the first
 * unplugged rack and counts modules belonging to "Et200SpCp", "DpMasterInterface" or "BA-Send".
 * Three or fewer such modules, or no CPU at all, is recorded as a conformity; more is a violation
 * that retracts the device and its graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MaxEtConModulesCountNextCpuRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Konstruktor von <see cref="MaxEtConModulesCountNextCpuRule"/>
        /// </summary>
        public MaxEtConModulesCountNextCpuRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Returns null when no CPU is plugged, which OnDeviceSelected treats as a conformity
        /// rather than an error.
        /// </summary>
        private Slot GetCpuSlot(Device device)
        {
            var cpu = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", SolutionGraph, ProductService).FirstOrDefault();

            if (null == cpu)
            {
                return null;
            }

            return SolutionGraph.GetSlot(cpu);
        }

        private int GetEtConModulesCountNextCpu(Device device, Slot cpuSlot)
        {
            // First throws if the device has no unplugged rack, so this expects a rack to exist
            // once a CPU was found.
            var rack = device.GetArticlesUnplugged<Rack>(SolutionGraph).First();

            var cpuSlotPosition = cpuSlot.SlotPositionInRack;

            var etConModulesCounter = 0;

            //Ab CPU-Slot + 1 die nächsten (bis zu 4) Slots durchlaufen
            for (var currentSlotPosition = cpuSlotPosition + 1; currentSlotPosition <= cpuSlotPosition + SlotCountForCheck; currentSlotPosition++)
            {
                // The range includes cpuSlotPosition + 4, so a CPU at position 0 scans positions 1
                // to 4. Missing and empty slots are skipped without being counted and do not end
                // the scan.
                var currentSlot = SolutionGraph.GetSlot(rack, currentSlotPosition);

                if (null == currentSlot)
                {
                    continue;
                }

                var currentModule = SolutionGraph.GetModule(currentSlot);

                if (null == currentModule)
                {
                    continue;
                }

                if (!IsEtConRelevantModule(currentModule))
                {
                    continue;
                }

                etConModulesCounter++;
            }

            return etConModulesCounter;
        }

        private static readonly IEnumerable<string> EtConModuleArticleGroups = new List<string> { "Et200SpCp", "DpMasterInterface", "BA-Send" };

        private bool IsEtConRelevantModule(Module module)
        {
            // Any makes a module that sits in more than one of the groups count only once.
            return EtConModuleArticleGroups.Any(ag => ProductService.IsMemberOfArticleGroup(module.Mlfb, ag));
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var cpuSlot = GetCpuSlot(device);

            if (null == cpuSlot)
            {
                //Wenn keine Cpu gesteckt ist, haben wir von dieser Regel noch kein Ergebnis
                Conformities.Add(new RuleConformity
                {
                    Object = device,
                    Rule = this
                });
                return;
            }

            var etConModulesCount = GetEtConModulesCountNextCpu(device, cpuSlot);

            // Three relevant modules in positions 1 to 3 pass; a fourth in position 4 makes 4 > 3
            // and fails.
            if (etConModulesCount <= MaxEtConModulesCount)
            {
                Conformities.Add(new RuleConformity
                {
                    Object = device,
                    Rule = this
                });
            }
            else
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        /// <summary>
        /// wird beim ausführen der compilierten Regel aufgerufen
        /// </summary>
        /// <returns></returns>
        public override bool When()
        {
            if (!base.When())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }

        private const int SlotCountForCheck = 4;
        private const int MaxEtConModulesCount = 3;
    }
}
