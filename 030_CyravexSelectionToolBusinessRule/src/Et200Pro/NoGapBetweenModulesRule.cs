/*
 * Warns when a rack of an ET200_PRO device has empty slots followed by an occupied slot. It also
 * offers a correction that moves a module left into the gap. OnDeviceSelected records the
 * violating empty slot as the violation's Object. Correct later receives that violation and
 * re-plugs a module using the global ISolutionGraph resolved from the FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// Used for the ET200pro IO system. Ensures that the user cannot insert modules into empty slots where the slot that is
    /// left of the empty slot is also empty.
    /// </summary>
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200Pro, IRuleConstraintViolationCorrection
    {
        public NoGapBetweenModulesRule()
        {
            RuleType = "Warning";
        }
        /// <summary>
        /// Throws if the violation is null, its Object is not a Slot, or the slot's Source is not a
        /// Rack. It returns true even when no module was moved.
        /// </summary>
        public bool Correct(RuleConstraintViolation violation)
        {
            if (null == violation) throw new System.Exception("violation is null");
            var subElement = violation.Object as Slot;
            if (null == subElement) throw new System.Exception("object in the violation is not from the type of slot.");

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            var rack = subElement.Source as Rack;
            if (null == rack) throw new System.Exception("The rack is null.");

            var startSlotPosition = subElement.SlotPositionInRack;

            // Collects the empty slots (no module according to GetModule) at or left of the
            // violation slot, including that slot itself, leftmost first.
            var gapSlots = solutionGraph.GetSlots(rack)
                                        .Where(slo => slo.SlotPositionInRack <= startSlotPosition && null == solutionGraph.GetModule(slo))
                                        .OrderBy(slo => slo.SlotPositionInRack)
                                        .ToList();

            // The slot after the violation slot holds the module that will be moved.
            var shiftModule = subElement.GetSuccessorSlot(solutionGraph);

            if (null != shiftModule && gapSlots.Count > 0)
            {
                var moduleToShift = solutionGraph.GetModule(shiftModule);
                // The module moves into the leftmost gap. Example: positions 0 to 3 holding [M,
                // empty, empty, M] with the violation on slot 2 give gapSlots 1 and 2, so the
                // module at position 3 is re-plugged into position 1.
                gapSlots.First().RePlug(moduleToShift, solutionGraph);
            }

            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var directConnections = deviceGraph.GetRacks(device)
                                               .ToList();
            foreach (var currentRack in directConnections)
            {
                var countGaps = 0;
                // The slots are taken in the order GetSlots returns them. The loop starts at index
                // 1, so the first slot is never counted as a gap.
                var sortedSlots = currentRack.GetSlots(deviceGraph).ToList();
                Slot violationSlot = null;
                for (var i = 1; i < sortedSlots.Count; i++)
                {
                    // Any article counts as occupancy here, not only modules.
                    var pluggedModules2 = sortedSlots[i].GetArticlesAll(deviceGraph).Count();

                    if ((pluggedModules2) > 0)
                    {
                        // violationSlot is the most recent empty slot before this occupied one.
                        // Example: [M, empty, empty, M] flags the slot at index 2.
                        if (countGaps > 0)
                        {
                            ConstraintViolations.Add(new RuleConstraintViolation
                                                         {
                                                             Parent = device,
                                                             Object = violationSlot,
                                                             Rule = this
                                                         });
                            // Break limits each rack to one violation, while the remaining racks
                            // are still scanned.
                            break;
                        }
                    }
                    else
                    {
                        countGaps++;
                        violationSlot = sortedSlots[i];
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
