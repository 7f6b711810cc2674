/*
 * Auto rule that renames the slots of an ET200_SP device's main rack, depending on whether a
 * module of the "Cpu" article group is plugged. When only proceeds after ChangeSlotCountAutoRule
 * is marked done, so slot counts are settled before names are assigned. OnDeviceSelected queues
 * device graphs. Then picks the first rack whose RackType is not "Extension", renames its slots
 * and inserts a RulePassedFact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    [SlotDependency]

    public class ImWithCpuChangeSlotNamesAutoRule : BaseDeviceAutoRule
    {
        private const string ImSlotNameCpu = "1";

        public ImWithCpuChangeSlotNamesAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            // Requires the slot-count rule to have run first, because the renaming below indexes
            // slots by position.
            if (!this.IsDone<ET200_SP.Auto.ChangeSlotCountAutoRule>())
            {
                return false;
            }

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
        public override void Then()
        {
            base.Then();

            var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();
            foreach (var deviceGraph in deviceGraphs)
            {
                var device = GetDevice(deviceGraph);
                var hasCpm = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                    device, "Cpu", deviceGraph, ProductService).Any();

                var racks = deviceGraph.GetRacks(device).ToList();
                // Devices with no racks are skipped without renaming.
                if (racks.Count == 0)
                {
                    continue;
                }

                var slots = device.GetArticlesUnplugged<Rack>(deviceGraph)
                    .FirstOrDefault(rack => rack.RackType != "Extension")
                    .GetSlots(deviceGraph, false).ToList();

                // With four slots, the CPU case gives the names "100", "1", "2", "3", and the case
                // without a CPU gives "100", "0", "1", "2".
                if (hasCpm)
                {
                    RenameSlotsForCpu(slots);
                }
                else
                {
                    RenameSlotsWithoutCpu(slots);
                }
            }

            FactLocator.Insert(new RulePassedFact<ImWithCpuChangeSlotNamesAutoRule>(), this);
        }

        /// <summary>
        /// The first slot is always named "100", and the remaining slots are numbered from 0
        /// upward.
        /// </summary>
        private static void RenameSlotsWithoutCpu(IList<Slot> slots)
        {
            slots[0].Name = 100.ToString();
            for (int i = 1; i < slots.Count; ++i)
            {
                slots[i].Name = (i - 1).ToString();
            }
        }

        /// <summary>
        /// The first slot is named "100" and the second is named ImSlotNameCpu. Each later slot
        /// keeps its own index as its name, so the names continue 2, 3 and so on.
        /// </summary>
        private static void RenameSlotsForCpu(IList<Slot> slots)
        {
            slots[0].Name = 100.ToString();
            slots[1].Name = ImSlotNameCpu;
            for (int i = 2; i < slots.Count; ++i)
            {
                slots[i].Name = i.ToString();
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint
            {
                Object = deviceGraph,
                Rule = this
            });
        }
    }
}
