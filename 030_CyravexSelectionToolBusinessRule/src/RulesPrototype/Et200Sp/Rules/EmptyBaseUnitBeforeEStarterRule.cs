/*
 * Reports each EStarter in the device's first rack that is not directly preceded by a base unit
 * cover or another EStarter. Execute first checks that a rack and a plugged EStarter exist. It
 * then walks the slots in list order and asks IsEmptyBaseUnitBeforeEStarter about each slot whose
 * first module is an EStarter, yielding one EmptyBaseUnitBeforeEStarterResult per hit.
 * Predecessors are found by SlotPositionInRack minus one, not by list index.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class EmptyBaseUnitBeforeEStarterRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            var rack = device.Racks.FirstOrDefault();
            if (rack == null)
                yield break;

            if (device.PluggedModules is not { } modules)
                yield break;

            if (!HasEStarterModule(modules))
                yield break;

            // Built once as a list because the predecessor lookups search it repeatedly.
            var slots = rack.Slots.ToList();

            foreach (var slot in slots)
            {
                if (!IsEStarter(slot)) continue;
                if (IsEmptyBaseUnitBeforeEStarter(slots, slot))
                    yield return new EmptyBaseUnitBeforeEStarterResult(device, slot);
            }
        }

        private static bool IsEmptyBaseUnitBeforeEStarter(List<ISlot> slots, ISlot slot)
        {
            var predecessorSlot = GetPredecessorSlot(slots, slot);
            var predecessorModule = predecessorSlot?.Modules.FirstOrDefault();

            // An empty predecessor slot, or none at all, counts as an empty base unit in front. An
            // EStarter at position 0 gets slotIndex -1, no predecessor, and is therefore reported.
            if (predecessorModule == null) return true;
            if (IsBaseUnitCover(predecessorModule) || IsEStarter(predecessorModule)) return false;

            if (slots.FirstOrDefault(x => x.SlotPositionInRack == predecessorSlot?.SlotPositionInRack) != null)
                return true;
            return false;
        }

        private static bool IsEStarter(ISlot slot)
        {
            var module = slot.Modules.FirstOrDefault();
            if (module == null || !IsEStarter(module)) return false;
            return true;
        }

        private static bool IsEStarter(IModule? module)
        {
            if (module == null) return false;
            return module.IsMemberOfArticleGroup("EStarter");
        }

        private static bool HasEStarterModule(IEnumerable<IModule> modules)
        {
            return modules.Any(IsEStarter);
        }

        private static bool IsBaseUnitCover(IModule? module)
        {
            if (module == null) return false;
            const string serviceModule = "BaseUnitCover";
            return module.IsMemberOfArticleGroup(serviceModule);
        }

        private static ISlot? GetPredecessorSlot(List<ISlot> slots, ISlot slot)
        {
            // Example: an EStarter at position 4 looks for the slot at position 3. A computed
            // position below 0, or at or beyond the slot count, gives null.
            var slotIndex = slot.SlotPositionInRack - 1;
            if (slotIndex >= 0 && slotIndex < slots.Count)
                return slots.First(x => x.SlotPositionInRack == slotIndex);
            return null;
        }
    }
}
