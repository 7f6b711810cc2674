/*
 * Warns when a power module of article group "PowermodulePmdF3" in an ET200S device is not
 * directly preceded by one in "PowermodulePmdF1", "PowermodulePmdF2" or "PowermodulePmdF4". Each
 * F3 module is traced from its incoming slot to the predecessor slot and the module plugged there.
 * At most one violation is added per device, because the first failing module ends the check.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermoduleF3NotNextToF1F2F4Rule : BaseDeviceRuleEt200S
    {
        public PowermoduleF3NotNextToF1F2F4Rule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var compatiblePms = new List<string>()
            {
                "PowermodulePmdF1",
                "PowermodulePmdF2",
                "PowermodulePmdF4"
            };

            var pmscp3f = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "PowermodulePmdF3", deviceGraph, ProductService).ToList();
            if (!pmscp3f.Any())
            {
                return;
            }

            foreach (var pm in pmscp3f)
            {
                // An F3 module with no incoming slot or no predecessor slot is skipped, not
                // reported.
                var slot = pm.GetSlotIncoming(deviceGraph);
                if (null == slot)
                {
                    continue;
                }

                var predecessorSlot = slot.GetPredecessorSlot(deviceGraph, true);
                if (null == predecessorSlot)
                {
                    continue;
                }

                var predecessorModule = predecessorSlot.PluggedModule(deviceGraph);
                
                // No predecessor module found!
                if (null == predecessorModule)
                {
                    // An empty predecessor slot counts as a violation, unlike a missing
                    // predecessor slot above.
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    return;
                }

                var articleGroups = ProductService.GetArticleGroupNames(predecessorModule.Mlfb).ToList();

                // A predecessor module passes when any of its article groups is in compatiblePms;
                // another F3 module or any other module type fails.
                var intersection = articleGroups.Intersect(compatiblePms);
                
                if (!intersection.Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    return;
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
