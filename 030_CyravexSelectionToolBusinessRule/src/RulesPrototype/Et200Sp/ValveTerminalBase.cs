using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp
{
    #nullable enable
    /// <summary>
    /// Subclasses supply which module may follow a valve terminal; the rest of the placement checks
    /// are shared.
    /// </summary>
    internal abstract class ValveTerminalBase
    {
        protected abstract bool IsAllowedModule(IIdentifiable module);

        /// <summary>
        /// Only the first rack is ever inspected, because the loop returns on its first pass; with
        /// no racks the answer is true.
        /// </summary>
        internal bool IsSpecificAllowedModuleAfterValveTerminal(IPluggedModule valveTerminal, IEnumerable<IRack> racks)
        {
            // assumption: valveTerminal is right-bound in its slot.
            // implication: the successor slot determines whether the valve terminal is as rightmost in the rack as possible
            foreach (var rack in racks)
            {
                var successorSlot = SuccessorSlotBy(valveTerminal.LastSlotPositionInRackUsedByModule, rack);
                // A valve terminal at the end of the rack, or followed by an empty slot, satisfies
                // the rule.
                if (successorSlot == null || !successorSlot.Modules.Any()) return true;
                // It is already checked that only one module per slot is permitted.
                return IsAllowedModule(successorSlot.Modules.First());
            }
            // Reached only when racks is empty.
            return true;
        }

        /// <summary>
        /// Passes when nothing follows the terminal or when the first module after it is not an
        /// allowed specific module; otherwise the slot after the run of allowed modules must be
        /// empty or hold an ExModule.
        /// </summary>
        internal bool IsExModuleAfterValveTerminalWithAllowedSpecificModules(IPluggedModule valveTerminal,
            IEnumerable<IRack> racks)
        {
            // assumption: valveTerminal is right-bound in its slot -> its slot is one above the first slot of the module most right to it through which ExModules can be plugged.
            // implication: the successor slot & its successors determine whether ExModules are plugged as rightmost as possible in the rack if there is a specific module directly after the valve terminal
            foreach (var rack in racks)
            {
                var successorSlot = SuccessorSlotBy(valveTerminal.LastSlotPositionInRackUsedByModule, rack);
                if (successorSlot == null || !successorSlot.Modules.Any()) return true;
                return IsExModuleOrNothingAfterCoverModules(successorSlot, rack);
            }
            return true;
        }

        /// <summary>
        /// Returns true unless the given slot starts a run of allowed modules that is followed by a
        /// non-Ex module.
        /// </summary>
        private bool IsExModuleOrNothingAfterCoverModules(ISlot specificModuleSlot, IRack rack)
        {
            if (specificModuleSlot.Modules.Any() && IsAllowedModule(specificModuleSlot.Modules.First()))
            {
                // Skips the whole contiguous run of allowed modules, so for allowed modules in
                // slots 5 to 7 the slot checked is 8.
                var exModuleSlot = SuccessorSlotBy(LastSpecificModuleSlot(specificModuleSlot, rack).SlotPositionInRack,
                    rack);
                // It is already checked that only one module per slot is permitted.
                if (exModuleSlot == null || !exModuleSlot.Modules.Any()) return true;
                return exModuleSlot.Modules.Any() && IsExModule(exModuleSlot.Modules.First());
            }

            return true;
        }

        /// <summary>
        /// Recursion ends at the first successor that is missing, empty or not allowed, so the
        /// depth is bounded by the rack's slot count.
        /// </summary>
        private ISlot LastSpecificModuleSlot(ISlot slot, IRack rack)
        {
            var successorSlot = SuccessorSlotBy(slot.SlotPositionInRack, rack);
            if (successorSlot != null && successorSlot.Modules.Any() &&
                IsAllowedModule(successorSlot.Modules.First()))
                return IsAllowedModule(successorSlot.Modules.First())
                    ? LastSpecificModuleSlot(successorSlot, rack)
                    : slot;

            return slot;
        }

        /// <summary>
        /// Slots are matched by position, not by list order, so gaps in numbering yield null rather
        /// than the next listed slot.
        /// </summary>
        private static ISlot? SuccessorSlotBy(int predecessorSlotPosition, IRack rack)
        {
            return rack.Slots.FirstOrDefault(s => s.SlotPositionInRack == predecessorSlotPosition + 1);
        }

        private static bool IsExModule(IIdentifiable module)
        {
            return module.IsMemberOfArticleGroup("ExModule");
        }

        internal static bool IsValveTerminal(IIdentifiable module)
        {
            return module.IsMemberOfArticleGroup("ValveTerminal");
        }
    }
}
