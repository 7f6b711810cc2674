/*
 * Renames and resizes the slots of the first rack of each Et200Isp device whose results record a
 * Profibus or Profinet interface module, using the matching slot-name set. Power-supply,
 * interface-module and remaining slots are each renamed pairwise against their own name lists. The
 * remaining slots are then trimmed or extended to the length of their list, and the graph is
 * changed in place.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using static Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Enforcers
{
    internal class SlotNameAndCountEnforcer : IEnforcer
    {
        public string OldRuleId => null;

        public PriorityGroup PriorityGroup => PriorityGroups.Slot;

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            var filteredResults = results.In<IEt200IspDevice>();
            foreach (var result in filteredResults.Of<ProfibusInterfaceModuleResult>())
            {
                // The associated object is cast to Device, so a result attached to any other kind
                // of object throws an InvalidCastException.
                var device = (Device) result.AssociatedObject.Identifiable;
                Rename(graph, device, ProfibusSlotNames);
            }

            foreach (var result in filteredResults.Of<ProfinetInterfaceModuleResult>())
            {
                var device = (Device) result.AssociatedObject.Identifiable;
                Rename(graph, device, ProfinetSlotNames);
            }
        }

        private static void Rename(ISolutionGraph graph, Device device, IEt200IspSlotNames slotNames)
        {
            // First throws when the device has no rack; only that first rack is processed.
            var rack = graph.GetRacks(device).First();
            var slots = rack.GetSlots(graph).ToList();
            var powerSupplySlots = slots.Where(IsPowerSupplySlot).ToList();
            var powerSupplySlotNames = slotNames.PowerSupplySlotNames(powerSupplySlots.Count == 2).ToList();
            Rename(powerSupplySlots, powerSupplySlotNames);

            var interfaceModuleSlots = slots.Where(IsInterfaceModuleSlot).ToList();
            var interfaceModuleSlotNames = slotNames.InterfaceModuleSlotNames(interfaceModuleSlots.Count == 2).ToList();
            Rename(interfaceModuleSlots, interfaceModuleSlotNames);

            var otherSlots = slots.Where(IsOtherSlot).ToList();
            // The electronic-module names depend on whether there are two interface-module slots,
            // not on the number of other slots.
            var otherSlotNames = slotNames.ElectronicModuleSlotNames(interfaceModuleSlots.Count == 2).ToList();
            Rename(otherSlots, otherSlotNames);

            // Renaming runs before resizing, so kept slots carry their final names. With five
            // other slots and three names, the first three are renamed and the last two are
            // unplugged and removed. With two slots and four names, both slots are renamed and two
            // new slots are created.
            UnplugAndRemoveSurplusSlots(graph, otherSlots, otherSlotNames);
            CreateMissingSlots(graph, rack, otherSlots, otherSlotNames);
        }

        /// <summary>
        /// Pairs slots and names by index up to the shorter list; extra items on either side are
        /// left to the resize steps.
        /// </summary>
        private static void Rename(IReadOnlyList<Slot> slots, IReadOnlyList<string> names)
        {
            for (var i = 0; i < slots.Count && i < names.Count; i++)
            {
                if (slots[i].Name != names[i])
                {
                    slots[i].Name = names[i];
                }
            }
        }

        private static void UnplugAndRemoveSurplusSlots(ISolutionGraph graph, IEnumerable<Slot> otherSlots, System.Collections.ICollection otherSlotNames)
        {
            foreach (var otherSlot in otherSlots.Skip(otherSlotNames.Count))
            {
                UnplugAndRemoveSlot(graph, otherSlot);
            }
        }

        private static void CreateMissingSlots(ISolutionGraph graph, Rack rack, IReadOnlyList<Slot> otherSlots, IEnumerable<string> otherSlotNames)
        {
            var missingSlots = otherSlotNames.Skip(otherSlots.Count);
            // Without other slots, the new slots follow the last slot of the rack.
            var slotPositionInRack = otherSlots.Count > 0
                ? otherSlots[otherSlots.Count - 1].SlotPositionInRack
                : rack.GetSlots(graph).Select(slot => slot.SlotPositionInRack).DefaultIfEmpty(-1).Max();
            foreach (var missingSlotName in missingSlots)
            {
                // The position is raised before each creation. For example, if the last other slot
                // is at position 5 and two names are missing, the new slots get 6 and 7; a rack
                // with no slots starts from -1, giving 0 and 1.
                slotPositionInRack++;
                graph.CreateSlot(rack, missingSlotName, slotPositionInRack);
            }
        }
    }
}
