/*
 * Warning rule that, for each motor starter load group MotorstarterHelper finds in a device, looks
 * at the slot just before the group and reports the module plugged there unless it is a base unit
 * cover, motor starter or terminal block cover. Correct reads that reported module back from the
 * violation, finds its slot and rack, and gives up when no empty slot exists at or after that
 * position. Otherwise the run of occupied slots directly after the module is shifted one position
 * to the right, and a cover module with its cover accessory is plugged into the slot this frees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Warning rule <para />
    /// For et200spdp the base unit before the motorstatrer load group must be empty or only contain covers.
    /// </summary>
    public class BaseEmptyBaseUnitBeforeMotorstarterLoadGroupRule : BaseDeviceRule, IRuleConstraintViolationCorrection, IAcknowledgeableRule
    {
        public BaseEmptyBaseUnitBeforeMotorstarterLoadGroupRule()
        {
            RuleType = RuleTypes.Warning;
        }

        public bool Correct(RuleConstraintViolation violation)
        {
            if (violation == null) throw new Exception("violation is null");
            // The violation built in OnDeviceSelected carries exactly one involved object, the
            // plugged module, so only the first one is read.
            var moduleInRack = violation.InvolvedObjects.First() as Module;
            var slot = SolutionGraph.GetSlot(moduleInRack);
            if (null == moduleInRack)
                throw new Exception("object in the violation is not from the type of slot.");

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var rack = slot.Source as Rack;
            if (null == rack)
                throw new Exception("The rack is null.");

            var device = SolutionGraph.GetParent<Device>(rack);

            var position = slot.SlotPositionInRack;

            // Shifting needs an empty slot somewhere at or after the module's position; without
            // one nothing is changed and false is returned.
            if (!HasFreeSlot(solutionGraph, rack, position))
            {
                return false;
            }

            return CorrectCoverModules(solutionGraph, rack, position, device, slot);
        }

        protected virtual bool CorrectCoverModules(ISolutionGraph graph, Rack rack, int coverInsertSlotPosition, Device device, Slot coverInsertSlot)
        {
            // Example: reported module at position 3, modules at 4 and 5, empty slot at 6 gives
            // cases 4 and 5; the shift moves 5 to 6 and 4 to 5, and the cover goes into slot 4.
            var cases = GetSlotsToMove(graph, rack, coverInsertSlotPosition).ToList();

            if (cases.Any())
            {
                MoveModules(graph, cases);
                AddCoverModule(graph, device, cases.First());
            }
            else
            {
                // With no occupied slot directly after the reported module, the cover is added to
                // the slot passed in, which from Correct is that module's own slot.
                AddCoverModule(graph, device, coverInsertSlot);
            }
            return true;
        }

        protected override void OnDeviceSelected(Device device)
        {
            var helper = new MotorstarterHelper(SolutionGraph, ProductService);
            var motorStarterLoadGroup = helper.GetMotorstarterLoadGroup(device);
            if (!motorStarterLoadGroup.Any()) return;
            foreach (var loadGroup in motorStarterLoadGroup)
            {
                var predecessorSlot = helper.GetMotorStarterPredecessorSlot(SolutionGraph, loadGroup);
                if (predecessorSlot != null)
                {
                    var plugged = predecessorSlot.PluggedModule(SolutionGraph);
                    // An empty slot, a base unit cover, motor starter or terminal block cover in front of the
                    // load group is accepted; anything else is reported.
                    if (plugged != null && !helper.IsBaseUnitCover(plugged) && !helper.IsMotorStarter(plugged) && !helper.IsTerminalBlockCover(plugged))
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { plugged }
                        });
                    }
                }
            }
        }

        protected static void AddCoverModule(ISolutionGraph solutionGraph, Device device, Slot slot)
        {
            // Cover module and cover accessory are created from fixed article numbers and inherit
            // the device's IsOrder value.
            var coverModule = SolutionFactory.CreateModule("6ES7133-6CV15-1AM0");
            coverModule.IsOrder = device.IsOrder;
            var coverBu = SolutionFactory.CreateAccessory("6ES7193-6BP00-0DA0");
            coverBu.IsOrder = device.IsOrder;
            slot.Add(coverModule, solutionGraph);
            solutionGraph.AddAccessory(coverModule, coverBu);
        }

        private static bool HasFreeSlot(ISolutionGraph deviceGraph, Rack rack, int insertSlotPosition)
        {
            // Counts the slots from insertSlotPosition onward, including that slot itself, that
            // hold no module; one is enough.
            return deviceGraph
                .GetSlots(rack)
                .Where(slot => slot.SlotPositionInRack >= insertSlotPosition && null == deviceGraph.GetModule(slot))
                .OrderBy(slot => slot.SlotPositionInRack)
                .Count() >= 1;
        }

        private static IEnumerable<Slot> GetSlotsToMove(ISolutionGraph deviceGraph, Rack rack, int insertSlotPosition)
        {
            var slotsToMove = deviceGraph.GetSlots(rack)
                .Where(slot => slot.SlotPositionInRack > insertSlotPosition)
                .OrderBy(slot => slot.SlotPositionInRack)
                .ToList();

            // Only the unbroken run of occupied slots after the insert position is returned:
            // iteration stops at the first empty slot, so modules beyond a gap are not moved.
            foreach (var slot in slotsToMove)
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
            if (!slotsToMove.Any()) return;
            // The slot after the run receives the run's last module; when that slot has no
            // successor, nothing is moved.
            var lastSlot = slotsToMove.Last().GetSuccessorSlot(solutionGraph);
            if (null != lastSlot && slotsToMove.Count > 0)
            {
                var firstSlotPos = slotsToMove.First().SlotPositionInRack;
                var lastSlotPos = lastSlot.SlotPositionInRack;

                // Walks from the target end back toward the run's start so each module is
                // replugged into a slot its neighbour has already vacated, leaving the first slot
                // of the run for the cover.
                for (var position = lastSlotPos; position > firstSlotPos; position--)
                {
                    var sourceSlot = slotsToMove.FirstOrDefault(slot => slot.SlotPositionInRack == position - 1);
                    var module = solutionGraph.GetModule(sourceSlot);

                    sourceSlot.GetSuccessorSlot(solutionGraph)
                              .RePlug(module, solutionGraph);
                }
            }
        }
    }
}
