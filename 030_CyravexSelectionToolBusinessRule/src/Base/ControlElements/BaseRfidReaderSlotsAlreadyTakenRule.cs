/*
 * Reports an error on a slot holding an article next to an RFID reader in a reader slot, scanning
 * past at most one empty slot between them. For each reader slot, DoWorkOnSlot picks the scan
 * direction and CheckSlots performs the scan. Nothing is done per device afterwards.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    public abstract class BaseRfidReaderSlotsAlreadyTakenRule : BaseRfidReaderInExtensionRackSelectedRule
    {
        protected BaseRfidReaderSlotsAlreadyTakenRule()
        {
            RuleType = "Error";
        }

        protected override void DoPostWorkStep(ISolutionGraph deviceGraph, Device device) { }

        protected override IEnumerable<Slot> GetAffectedSlots(IOrderedEnumerable<Slot> slots)
        {
            return GetRfidReaderSlots(slots.ToList());
        }

        protected override void DoWorkOnSlot(ISolutionGraph solutionGraph, Device device, Rack rack, IOrderedEnumerable<Slot> slots,
            Slot affectedSlot)
        {
            // The last slot has nothing above it, so a reader there is checked downwards; any
            // other reader slot is checked upwards. Positions are compared, not slot objects.
            if (slots.Last().SlotPositionInRack == affectedSlot.SlotPositionInRack)
            {
                CheckSlotsDownwards(solutionGraph, slots, affectedSlot);
            }
            else
                CheckSlotsUpwards(solutionGraph, slots, affectedSlot);
        }

        private void CheckSlotsDownwards(ISolutionGraph solutionGraph, IOrderedEnumerable<Slot> slots, Slot slot)
        {
            CheckSlots(solutionGraph, slots, slot, -1);
        }

        private void CheckSlotsUpwards(ISolutionGraph solutionGraph, IOrderedEnumerable<Slot> slots, Slot slot)
        {
            CheckSlots(solutionGraph, slots, slot, 1);
        }

        private void CheckSlots(ISolutionGraph solutionGraph, IOrderedEnumerable<Slot> slots, Slot slot,
            int stepSize)
        {
            var countNotFilledSlots = 0;

            var module = GetAccessoryInSlot(solutionGraph, slot);
            // Only a Reader module in the slot starts the check; an empty reader slot or another
            // module leaves its neighbours unchecked.
            if (module == null || !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Reader"))
                return;

            var nextIndex = slot.SlotPositionInRack + stepSize;
            // Scans while at most one empty slot has been passed, so up to three slots are
            // examined; the first filled one is reported and ends the scan. The scan stops at
            // the end of the rack.
            while (countNotFilledSlots <= 1 && nextIndex < slots.Count())
            {
                var foundSlot = slots.ElementAt(nextIndex);
                var articleOrNull = GetArticleInSlot(solutionGraph, foundSlot);

                if (null == articleOrNull)
                {
                    countNotFilledSlots++;
                    nextIndex += stepSize;
                    continue;
                }

                // Any article, not only a module, counts as filling a slot. For example, a reader
                // at position 9 scanning down checks index 8, then index 7 if 8 is empty. The
                // first filled slot gets the violation, and the scan ends there.
                ConstraintViolations.Add(new RuleConstraintViolation(foundSlot, this));
                break;
            }
        }
    }
}
