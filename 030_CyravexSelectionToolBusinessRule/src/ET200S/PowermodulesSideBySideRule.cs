/*
 * Reports an error for an ET200_S device when a powermodule has another powermodule at the
 * position reached by stepping from its incoming slot to the predecessor slot. Slot navigation
 * goes through the device graph: the module's incoming slot, then that slot's predecessor, then
 * the module plugged there. Modules in an excluded list of article groups, at either end of the
 * pair, do not trigger the rule. The first matching pair adds one violation, retracts the device
 * and graph, and ends the call.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermodulesSideBySideRule : BaseDeviceRuleEt200S
    {
        public PowermodulesSideBySideRule() => RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }
            // fetch the powermodule(s) that are plugged in racks
           
            List<Module> powerModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Powermodule", deviceGraph, ProductService).ToList();
            // With no powermodule plugged, there is nothing to pair.
            if (!powerModules.Any())
            {
                return;
            }

            // Membership in any one of these groups exempts a module, whether it is the current
            // one or the one found to its left.
            List<string> excludedArticleGroups = new List<string>{
                "PowermodulePmeFpp",
                "PowermodulePmeFpm",
                "ContactMultiplier",
                "PowermoduleConnectionPmx",
                "PowermodulePmdF3",
                "PowermodulePmdF5"
            };

            // iterate powermodules
            foreach (Module module in powerModules)
            {
                // slot to the left of the powermodule
                Slot slotLeft = module.GetSlotIncoming(deviceGraph);
                // A module without an incoming slot is skipped.
                if (null == slotLeft)
                {
                    continue;
                }
                // slot two slots to the left
                Slot slotLeftLeft = slotLeft.GetPredecessorSlot(deviceGraph, true);
                // If there is no predecessor slot, there is nothing to compare.
                if (null == slotLeftLeft)
                {
                    continue;
                }
                // module two slots to the left
                Module moduleLeftLeft = slotLeftLeft.PluggedModule(deviceGraph);
                // An empty slot at that position also ends the check for this module.
                if (null == moduleLeftLeft)
                {
                    continue;
                }
                // Group names for both modules are fetched, so the exclusion list can be
                // intersected with each of them.
                List<string> allArticleGroupsForModuleLeftLeft = ProductService.GetArticleGroupNames(moduleLeftLeft.Mlfb).ToList();
                List<string> allArticleGroupsForModule = ProductService.GetArticleGroupNames(module.Mlfb).ToList();

                // All three conditions must hold: the left module is a Powermodule, and neither
                // module is in an excluded group. For example, a PowermodulePmdF3 on either side
                // means no error.
                if (allArticleGroupsForModuleLeftLeft.Contains("Powermodule") &&
                    !allArticleGroupsForModuleLeftLeft.Intersect(excludedArticleGroups).Any() &&
                    !allArticleGroupsForModule.Intersect(excludedArticleGroups).Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    // Only the first offending pair is reported.
                    return;
                }
            }
        }

        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
