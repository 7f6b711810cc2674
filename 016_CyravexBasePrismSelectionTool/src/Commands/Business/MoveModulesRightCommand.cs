/*
 * Shifts the modules in one device's rack one slot to the right, closing the first empty slot
 * found at or after the chosen slot. CheckExecuteParameter and ExecuteInternal both use
 * GetLastSlotWithArticleBeforeGap to find the last occupied slot before that gap. MoveModulesRight
 * then walks from that slot back down to the chosen one, unplugging each module and plugging it in
 * again one position higher. Finally the device's last write time is updated and the device is
 * returned as the only fact of the result.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class MoveModulesRightCommand : BusinessCommand {
    #region Fields

    private const string ModuleMove = "SGA.ModuleMove";
    private const int MinAllowedSlotPosition = 0;

    #endregion

    protected override string CommandActionContext => "Move.ModulesRight";

    /// <summary>
    /// The slot the move starts from; it must be set before the command runs, because the parameter
    /// argument is never read.
    /// </summary>
    public Slot Slot { get; set; }

    protected override void ActionAfterTransactionContextAction() {
        // not in use
    }

    protected override bool CanExecuteInternal(object parameter) {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter) {
        if (null == Slot) throw new CommandException("Slot not set as command parameter");

        var device = SolutionGraph.GetDevice(Slot);
        if (null == device) throw new CommandException("no Device for Slot");

        var slots = BusinessCommandHelper.GetSlots(SolutionGraph, Slot);

        var lastArticleBeforeGap = GetLastSlotWithArticleBeforeGap(Slot, slots);
        // Returning false stops the command when no occupied slot comes before a gap, for example
        // when no slot at or after Slot is empty, or when slot 0 itself is empty.
        if (null == lastArticleBeforeGap) return false;

        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter) {
        var slots = BusinessCommandHelper.GetSlots(SolutionGraph, Slot).ToList();

        var lastArticleBeforeGap = GetLastSlotWithArticleBeforeGap(Slot, slots);

        MoveModulesRight(lastArticleBeforeGap, Slot, slots);

        var device = SolutionGraph.GetDevice(Slot);
        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, device);

        var transactionContext = new TransactionContext(ModuleMove);

        var commandResult = new CommandResult();
        commandResult.TransactionContext = transactionContext;
        commandResult.Facts = [device];

        return commandResult;
    }

    private Slot GetLastSlotWithArticleBeforeGap(Slot startSlot, IEnumerable<Slot> slots) {
        var allSlots = slots.ToList();
        // The list index is taken as the rack position, so the slots must be ordered by position
        // starting at zero. If the start slot is already empty, this returns the slot just before
        // it, or null when there is none.
        for (var index = startSlot.SlotPositionInRack; index < allSlots.Count; index++) {
            var slot = allSlots[index];

            if (slot.GetArticlesAll(SolutionGraph).Any()) continue;

            return index > 0 ? allSlots[index - 1] : null;
        }

        return null;
    }

    private void MoveModulesRight(Slot moveStartSlot, Slot moveEndSlot, IEnumerable<Slot> slots) {
        var slotsOrdered = slots.OrderBy(slot => slot.SlotPositionInRack).ToList();
        // Collects every slot already visited or newly filled; the lowest position among them
        // limits which positions may still be processed.
        var slotsToSkip = new HashSet<Slot>();

        for (var currentSlotPosition = moveStartSlot.SlotPositionInRack;
            currentSlotPosition >= moveEndSlot.SlotPositionInRack;
            currentSlotPosition--) {
            var nextSlotToSkip = slotsToSkip.OrderBy(s => s.SlotPositionInRack).FirstOrDefault();
            // Positions at or above the lowest skipped slot are passed over, so slots now covered
            // by a module moved in an earlier step are not handled again.
            if (null != nextSlotToSkip && currentSlotPosition >= nextSlotToSkip.SlotPositionInRack) continue;

            var module = SolutionGraph.GetModule(slotsOrdered[currentSlotPosition]);
            slotsToSkip.Add(slotsOrdered[currentSlotPosition]);

            if (null == module) continue;

            var incomingSlots = module.GetSlotsIncoming(SolutionGraph).ToList();
            SolutionGraph.UnPlug(module);

            for (var i = 0; i < incomingSlots.Count; i++) {
                // Incoming slot i lands at current - i + 1, so a module spanning two slots and
                // processed at position 5 is plugged back into slots 6 and 5; negative results are
                // dropped.
                var newSlotPosition = currentSlotPosition - i + 1;
                if (newSlotPosition < MinAllowedSlotPosition) continue;

                SolutionGraph.Plug(slotsOrdered[newSlotPosition], module);
                slotsToSkip.Add(slotsOrdered[newSlotPosition]);
            }
        }
    }
}
