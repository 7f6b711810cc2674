/*
 * Repairs Et200SpHa multipart modules reported by earlier results. Dangling right halves are
 * removed first. Then each module missing its right half gets one added in the slot directly after
 * it. If that slot is occupied, the device's slots are reordered from there to open a gap; with no
 * rack or no next slot, nothing is inserted. The new right half is marked as a right half, gets a
 * matching terminal block when one exists, and only in that case is flagged for ordering.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer
{
    /// <summary>
    /// Enforcer for handling missing multiparts (right halves missing or oddly placed).
    /// </summary>
    internal class RedundantModuleEnforcer : MultipartModuleBase, IEnforcer
    {
        /// <inheritdoc cref="IEnforcer.OldRuleId"/>
        public string OldRuleId => null;

        /// <inheritdoc cref="IEnforcer.PriorityGroup"/>
        public PriorityGroup PriorityGroup => PriorityGroups.Module;

        /// <inheritdoc cref="IEnforcer.Execute"/>
        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            // Runs before the insertions below, so any slot changes caused by removals are already
            // in place when next slots are looked up.
            foreach (DanglingMultipartRightHalfResult result in results.Of<DanglingMultipartRightHalfResult>())
            {
                result.DanglingModule.Remove();
            }

            foreach (MissingMultipartRightHalfResult result in results.Of<MissingMultipartRightHalfResult>())
            {
                var device = result.Device;
                IPluggedModule moduleWithoutRightHalf = result.ModuleWithoutRightHalf;

                // Example: a module in slot 5 gets its right half in slot 6; if slot 6 holds a
                // module, the slots are reordered starting at 6 before the insert.
                ISlot slot = EmptiedNextSlot(moduleWithoutRightHalf, device);
                if(slot != null)
                {
                    InsertRightHalf(moduleWithoutRightHalf, slot);
                }
            }
        }

        private static void InsertRightHalf(IModule forModule, ISlot inSlot)
        {
            // insert right half module
            var rightHalf = inSlot.AddModule(MatchingRightHalfModuleMlfb(forModule));
            rightHalf.SetProperty("RightHalfModule", true);

            // insert right half terminal block
            var tbMlfb = MatchingRightHalfTerminalBlockMlfb(TerminalBlock(forModule));
            // Without a matching terminal block the right half stays in its slot, but IsOrder is
            // never set to true on it.
            if (tbMlfb == null)
            {
                return;
            }

            var tb = rightHalf.AddAccessory(tbMlfb);
            // The right half terminal block is not ordered on its own and proposes a quantity of
            // zero.
            tb.SetProperty("IsOrder", false);
            tb.SetProperty("ProposedOrderQuantity", 0);

            rightHalf.SetProperty("IsOrder", true);
        }

        private static ISlot EmptiedNextSlot(IPluggedModule moduleWithoutRightHalf, IEt200SpHaDevice device)
        {
            var slot = NextSlotOf(moduleWithoutRightHalf, device);

            // An empty slot is used as it is; only an occupied one triggers reordering, and the
            // same slot object is returned in either case.
            if(slot != null && slot.Modules.Any())
            {
                CreateGap(inSlot: slot, device);
            }

            return slot;
        }

        private static void CreateGap(ISlot inSlot, IEt200SpHaDevice device)
        {
            device.ReorderSlots(startSlot: inSlot);
        }

        private static ISlot NextSlotOf(IPluggedModule module, IEt200SpHaDevice inDevice)
        {
            if (module != null)
            {
                var rack = inDevice.Racks.FirstOrDefault();
                if(rack == null)
                {
                    return null;
                }

                // Only the first rack is searched; the result is null when no slot there has
                // position + 1, for example after the last slot.
                return rack.Slots.FirstOrDefault(s => s.SlotPositionInRack == module.SlotPositionInRack + 1);
            }

            return null;
        }
    }
}
