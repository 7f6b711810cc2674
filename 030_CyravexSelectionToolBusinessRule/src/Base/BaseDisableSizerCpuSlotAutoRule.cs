using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// This rule deactivates slots intended for CPUs if there is a device that was created by the sizer. The Application might generate a CPU in the device
    /// because the sizing tool added ET200SP modules. Therefore the rule checks if the device was created by the sizer and if true, it sets the slot state to deactivated.
    /// </summary>
    public abstract class BaseDisableSizerCpuSlotAutoRule : PureBaseDeviceRule
    {
        protected BaseDisableSizerCpuSlotAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        /// <summary>
        /// Only the first CPU carrying the CreatedBySizer key is handled per device; a device with
        /// several sizer-made CPUs keeps the others' slots as they are.
        /// </summary>
        protected void DisableCpuSlot()
        {
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                var cpu = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph)
                                .Where(article => article.ContainsKey("CreatedBySizer"))
                                .ToList()
                                .FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu"));
                if (cpu != null)
                {
                    // The incoming slot is looked up in SolutionGraph, not in deviceGraph, while
                    // the reset below works on deviceGraph.
                    var cpuSlot = cpu.GetSlotIncoming(SolutionGraph);
                    // Every disabled slot in the device's racks is re-enabled first, so only the
                    // current sizer CPU slot ends up disabled after the rule runs again.
                    ResetSlotIsEnabled(deviceGraph, device);
                    if (cpuSlot.IsEnabled)
                    {
                        cpuSlot.IsEnabled = false;
                    }
                }
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Devices without the CreatedBySizer key add no constraint, so DisableCpuSlot never
            // visits them.
            if (!GetDevice(deviceGraph).ContainsKey("CreatedBySizer"))
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        private static void ResetSlotIsEnabled(ISolutionGraph deviceGraph, Device device)
        {
            device.GetArticlesUnplugged<Rack>(deviceGraph)
                      .SelectMany(rack => rack.GetSlots(deviceGraph))
                      .Where(slt => !slt.IsEnabled)
                      .ForEach(slt => slt.IsEnabled = true);
        }
    }
}
