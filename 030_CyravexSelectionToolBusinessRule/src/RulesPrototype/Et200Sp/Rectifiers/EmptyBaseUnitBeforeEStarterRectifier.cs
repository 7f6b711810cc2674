/*
 * Repairs a message about an empty base unit in front of an e-starter by plugging a cover module,
 * with a cover accessory attached, into the rack named by the message's slot. Correct pulls the
 * device and the first involved slot from the message and finds that slot's rack. It gives up
 * unless some slot at or after that position holds no module. CorrectCoverModules then uses the
 * slot just before the insert position if it counts as empty. Otherwise it shifts the unbroken run
 * of occupied slots starting at the insert position one place to the right and plugs the cover
 * into the first slot of that run. The modules must move before the cover is added, so the slot is
 * free when it is plugged.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rectifiers
{
    public class EmptyBaseUnitBeforeEStarterRectifier : IRectifier
    {
        /// <summary>
        /// Uses the investigator's Id, so this rectifier answers the messages raised by that
        /// investigator.
        /// </summary>
        public string MessageId => EmptyBaseUnitBeforeEStarterInvestigator.Id;

        public bool Correct(IMessage message, ISolutionGraph graph)
        {
            // Returns false, changing nothing, if the associated object is not a Device, there is
            // no involved Slot, or no rack is found.
            if (message.AssociatedObject?.Identifiable is not Device device)
            {
                return false;
            }

            var coverInsertSlot = message.InvolvedObjects.OfType<Slot>().FirstOrDefault();
            if (coverInsertSlot == null)
            {
                return false;
            }

            var rack = graph.GetRack(coverInsertSlot);
            if (rack == null)
            {
                return false;
            }

            // Requires a slot with no module at or after the insert position; without one, the
            // shift below would have no slot to move into.
            if (!HasFreeSlot(graph, rack, coverInsertSlot.SlotPositionInRack))
            {
                return false;
            }

            return CorrectCoverModules(graph, rack, coverInsertSlot.SlotPositionInRack, device, coverInsertSlot);
        }

        /// <summary>
        /// Protected and virtual, so a subclass can change where the cover goes while keeping the
        /// checks in Correct.
        /// </summary>
        protected virtual bool CorrectCoverModules(ISolutionGraph graph, Rack? rack, int coverInsertSlotPosition,
                                                   Device device,
                                                   Slot coverInsertSlot)
        {
            // The slot just before the insert slot is tried first; for example, insert position 4
            // checks slot 3.
            var coverSlotPosition = coverInsertSlotPosition - 1;
            var coverSlot = rack.GetSlot(coverSlotPosition, graph);
            if (IsSlotEmpty(coverSlot))
            {
                AddCoverModule(graph, device, coverSlot);
                return true;
            }

            var slotsToMove = GetSlotsToMove(graph, rack, coverInsertSlotPosition).ToList();
            // No run is found when the insert slot itself holds no module, so the cover goes
            // straight into that slot.
            if (slotsToMove.Count == 0)
            {
                AddCoverModule(graph, device, coverInsertSlot);
            }
            else
            {
                MoveModules(graph, slotsToMove);
                AddCoverModule(graph, device, slotsToMove.First());
            }

            return true;
        }

        protected static void AddCoverModule(ISolutionGraph solutionGraph, Device device, Slot? slot)
        {
            var module = SolutionFactory.CreateModule("6ES7133-6CV15-1AM0");
            // The new module and its accessory take the device's IsOrder flag.
            module.IsOrder = device.IsOrder;
            var coverAccessory = SolutionFactory.CreateAccessory("6ES7193-6BP00-0DA0");
            coverAccessory.IsOrder = device.IsOrder;

            slot.Add(module, solutionGraph);
            solutionGraph.AddAccessory(module, coverAccessory);
        }

        private static bool HasFreeSlot(ISolutionGraph deviceGraph, Rack rack, int insertSlotPosition)
        {
            return deviceGraph.GetSlots(rack)
                              .Where(slot => slot.SlotPositionInRack >= insertSlotPosition
                                  && null == deviceGraph.GetModule(slot))
                              .OrderBy(slot => slot.SlotPositionInRack)
                              .Count() >= 1;
        }

        /// <summary>
        /// Yields occupied slots in position order from the insert position onward and stops at the
        /// first slot with no module.
        /// </summary>
        private static IEnumerable<Slot> GetSlotsToMove(ISolutionGraph deviceGraph, Rack rack, int insertSlotPosition)
        {
            var slots = deviceGraph.GetSlots(rack)
                                   .Where(slot => slot.SlotPositionInRack >= insertSlotPosition)
                                   .OrderBy(slot => slot.SlotPositionInRack).ToList();

            foreach (var slot in slots)
            {
                if (deviceGraph.GetModule(slot) != null)
                {
                    yield return slot;
                }
                else
                {
                    break;
                }
            }
        }

        protected static void MoveModules(ISolutionGraph solutionGraph, IList<Slot> slotsToMove)
        {
            if (!slotsToMove.Any())
            {
                return;
            }

            // The slot after the run is the target of the last module, and the loop works from the
            // back so each target is vacated before a module arrives. For a run at 3, 4, 5 with
            // successor 6, it moves 5 to 6, then 4 to 5, then 3 to 4, leaving 3 free.
            var slot = slotsToMove.Last().GetSuccessorSlot(solutionGraph);
            if (slot != null && slotsToMove.Count > 0)
            {
                var firstSlotPosition = slotsToMove.First().SlotPositionInRack;
                var lastSlotPosition = slot.SlotPositionInRack;
                for (var i = lastSlotPosition; i > firstSlotPosition; i--)
                {
                    var oldSlot = slotsToMove.FirstOrDefault(slot => slot.SlotPositionInRack == i - 1);
                    var movingModule = solutionGraph.GetModule(oldSlot);
                    oldSlot.GetSuccessorSlot(solutionGraph).RePlug(movingModule, solutionGraph);
                }
            }
        }

        /// <summary>
        /// Counts a slot as empty when its Source and Target have the same Id, which is a different
        /// test from the module lookup used in HasFreeSlot.
        /// </summary>
        private static bool IsSlotEmpty(Slot? slot)
        {
            return slot.Source.Id == slot.Target.Id;
        }
    }
}
