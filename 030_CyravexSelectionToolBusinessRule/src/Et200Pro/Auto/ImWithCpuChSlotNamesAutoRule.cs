/*
 * Renames the slots of each ET200 PRO rack according to the head module plugged into the device.
 * When collects, for each device graph, a tuple of the chosen starting slot name and the rack's
 * slot list. These tuples sit alongside the device graphs that OnDeviceSelected stored. Then reads
 * back only the tuples and rewrites the slot names from index 1 onward. It finishes by inserting
 * the passed fact that AllAutoRulesCompletedRule waits for.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    /// <summary>
    /// Rule to dynamically adjust the slot names when I/M with CPU or CPU are plugged.
    /// </summary>
    public class ImWithCpuChSlotNamesAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Name given to slot index 1 when an I/M with CPU is plugged. The three constants also
        /// mark which kind of module was found.
        /// </summary>
        private const string ImWithCpuSlotName = "02";
        private const string ImSlotName = "00";
        private const string CpuSlotName = "01";

        /// <inheritdoc cref="IRule.RuleType" />
        public ImWithCpuChSlotNamesAutoRule()
        {
            RuleType = "Auto";
        }

        /// <inheritdoc cref="IRule.When" />
        public override bool When()
        {
            string slotNameString = null;
            if (!base.When())
            {
                return false;
            }

            if (!IterateDevices(d => "ET200_PRO" == d.DeviceTypeId))
            {
                return false;
            }

            // Walks the device graphs that OnDeviceSelected added during IterateDevices. The
            // tuples added below are not ISolutionGraph, so they are not revisited here.
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                // Reset for each device so one device's choice cannot carry over to the next. The
                // priority is I/M with CPU, then CPU, then interface module; the value stays null
                // when none of these is plugged.
                slotNameString = null;
                if (device.GetPluggedModulesInRacksByArticleGroup("ImWithCpu", deviceGraph, ProductService).Any())
                {
                    slotNameString = ImWithCpuSlotName;
                }
                else if (device.GetPluggedModulesInRacksByArticleGroup("Cpu", deviceGraph, ProductService).Any())
                {
                    slotNameString = CpuSlotName;
                }
                else if (device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", deviceGraph, ProductService).Any())
                {
                    slotNameString = ImSlotName;
                }

                // The rack is only used as an existence check. A device without a rack adds no
                // tuple, so Then leaves it untouched.
                var rackOfDevice = deviceGraph.GetRacks(device).ToList().FirstOrDefault();
                if (rackOfDevice != null)
                {
                    var slots = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault().GetSlots(deviceGraph, false).ToList();
                    if (!slots.Any())
                    {
                        // A single rack without slots also discards the constraints collected for
                        // earlier devices and fails the whole rule.
                        WhenResults.Clear();
                        return false;
                    }

                    // The tuple is added even when the name is null; Then skips such entries.
                    WhenResults.Add(new RuleConstraint(new Tuple<string, IEnumerable<Slot>>(slotNameString, slots), this));
                }
            }

            return true;
        }

        /// <inheritdoc cref="IRule.Then" />
        public override void Then()
        {
            base.Then();

            foreach (var pair in GetWhenResultObjects<Tuple<string, IEnumerable<Slot>>>())
            {
                if (pair.Item1 == null)
                {
                    continue;
                }

                string slotName = pair.Item1;
                List<Slot> slots = pair.Item2.ToList();
                // Comparing index 1 with the target name stops the renaming from running again
                // once the names already match. The rename helpers assume the list has at least
                // three slots.
                if (slotName == ImWithCpuSlotName && slots[1].Name != ImWithCpuSlotName)
                {
                    RenameSlotsForImWithCpu(slots);
                }
                else if (slotName == CpuSlotName && slots[1].Name != CpuSlotName)
                {
                    RenameSlotsForCpu(slots);
                }
                else if (slotName == ImSlotName && slots[1].Name != ImSlotName)
                {
                    RenameSlotsForIm(slots);
                }
            }

            FactLocator.Insert(new RulePassedFact<ImWithCpuChSlotNamesAutoRule>(), this);
        }

        private static void RenameSlotsForIm(IList<Slot> slots)
        {
            slots[1].Name = ImSlotName;
            slots[2].Name = ImWithCpuSlotName;
            // Example: index 2 becomes 02, so indices 3, 4 and 5 become 03, 04 and 05. The last
            // index renamed is one more than the number of slots at position 2 or higher.
            var addresses = slots.Where(s => s.SlotPositionInRack >= 2).ToList();
            for (var i = 3; i <= addresses.Count + 1; i++)
            {
                slots[i].Name = string.Format("{0:D2}", Convert.ToInt32(slots[i - 1].Name) + 1);
            }
        }

        private static void RenameSlotsForCpu(IList<Slot> slots)
        {
            slots[1].Name = CpuSlotName;

            // Each name is the previous one plus one, padded to two digits: 01, 02, 03. The loop
            // runs up to the index equal to the number of slots at position 1 or higher.
            var addresses = slots.Where(s => s.SlotPositionInRack >= 1).ToList();
            for (var i = 2; i <= addresses.Count; i++)
            {
                slots[i].Name = string.Format("{0:D2}", Convert.ToInt32(slots[i - 1].Name) + 1);
            }
        }

        private static void RenameSlotsForImWithCpu(IList<Slot> slots)
        {
            slots[1].Name = ImWithCpuSlotName;
            // Index 2 jumps to 05 after the I/M with CPU at 02, so the following indices continue
            // with 06, 07 and so on.
            slots[2].Name = "05";
            var addresses = slots.Where(s => s.SlotPositionInRack >= 2).ToList();
            for (var i = 3; i <= addresses.Count + 1; i++)
            {
                slots[i].Name = string.Format("{0:D2}", Convert.ToInt32(slots[i - 1].Name) + 1);
            }
        }

        /// <inheritdoc cref="BaseDeviceAutoRule.OnDeviceSelected(ISolutionGraph)" />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Stores the device graph itself, which When reads back through
            // GetWhenResultObjects<ISolutionGraph>.
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }
    }
}
