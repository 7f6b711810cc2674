/*
 * Warns when an S7_300 rack has an empty slot followed later by an occupied one, and offers an
 * automatic correction through IRuleConstraintViolationCorrection. OnDeviceSelected records at
 * most one violation per rack, with the empty slot as Object and the device as Parent. Correct
 * takes such a violation, finds the slot's rack in the global solution graph and shifts the
 * modules behind the gap one slot forward.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: NoGapBetweenModulesRule
    /// </summary>
    [Description("Checks if there is no gap between modules in a rack")]
    public class NoGapBetweenModulesRule : BaseDeviceRuleS7300, IRuleConstraintViolationCorrection
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public NoGapBetweenModulesRule()
        {
            RuleType = "Warning";
        }

        /// <inheritdoc/>
        public bool Correct(RuleConstraintViolation violation)
        {
            if (violation == null)
            {
                throw new Exception("violation is null");
            }

            var violatedSlot = violation.Object as Slot;
            if (null == violatedSlot)
            {
                throw new Exception("object in the violation is not from the type of slot.");
            }

            // get solution graph
            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();

            var rack = violatedSlot.Source as Rack;
            if (null == (rack))
            {
                throw new Exception("The rack is null.");
            }

            var slotPos = violatedSlot.SlotPositionInRack;
            var slots = graph.GetSlots(rack).ToList();

            // Walks from the violated slot's position to the second-to-last slot, moving the
            // module of each occupied next slot into the slot before it; empty next slots are left
            // as they are. Example: with position 4 empty and modules at 5 and 6, the modules end
            // up at 4 and 5.
            for (var i = slotPos; i < slots.Count - 1; i++)
            {
                // get slot
                var slotToFillGap = graph.GetSlot(rack, i + 1);

                // get module of next slot
                var moduleBehind = graph.GetModule(slotToFillGap);

                if (null != moduleBehind)
                {
                    // plug this modul into previous slot to fill the gap
                    graph.GetSlot(rack, i).RePlug(moduleBehind, graph);
                }
            }

            return true;
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // iterate over all racks of the device
            foreach (var rack in deviceGraph.GetRacks(device))
            {
                var gapCount = 0;

                // get all slots
                var slots = rack.GetSlots(deviceGraph).ToList();

                Slot firstEmptySlot = null;

                // Slots at list indices below 3 are not examined.
                for (var i = 3; i < slots.Count; i++)
                {
                    var count = slots[i].GetArticlesAll(deviceGraph).Count();

                    // gapCount only needs to be above zero, so an occupied slot after any earlier
                    // empty one ends the scan for this rack.
                    if (count > 0 && gapCount > 0)
                    {
                        // gap found
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Parent = device,
                            Object = firstEmptySlot,
                            Rule = this
                        });

                        break;
                    }

                    if (count == 0)
                    {
                        gapCount++;
                        // This is overwritten on each empty slot, so the violation names the last
                        // empty slot seen before the occupied one. Example: with indices 4 and 5
                        // empty and 6 occupied, it is slot 5.
                        firstEmptySlot = slots[i];
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
