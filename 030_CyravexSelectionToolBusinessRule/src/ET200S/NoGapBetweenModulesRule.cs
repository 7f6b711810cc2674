/*
 * Warns when an ET200S rack has an empty slot followed later by an occupied one, and can correct
 * this by shifting modules one slot to the left. OnDeviceSelected walks each rack's slots in order
 * and reports the last empty slot seen before the first occupied slot after a gap, at most once
 * per rack. Correct takes such a violation, reads the slot and its rack, and replugs modules in
 * the solution graph that it resolves globally from the fact locator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200S, IRuleConstraintViolationCorrection
    {

        public NoGapBetweenModulesRule()
        {
            RuleType = "Warning";
        }

        public bool Correct(RuleConstraintViolation violation)
        {
            if (violation == null)
                throw new Exception("violation is null");

            // Slot is the destination position of the first module that should be correctly plugged in
            var startSlot = violation.Object as Slot;
            
            if (null == startSlot)
            {
                throw new Exception("object in the violation is not from the type of slot.");
            }

            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var rack = startSlot.Source as Rack;

            
            if (null == rack)
            {
                throw new Exception("The rack is null.");
            }

            var startSlotPos = startSlot.SlotPositionInRack;
            var slots = graph.GetSlots(rack).ToList();

            // Due to moving all modules to the left of the rack, the last one will always be empty.
            for (int i = startSlotPos; i < slots.Count - 1; i++)
            {
                // Each pass moves the module from position i + 1 into position i, starting at the
                // reported slot; an empty source slot is skipped and leaves position i unchanged.
                var sourceSlot = graph.GetSlot(rack, i + 1);

                // The source slot may be empty
                var module = graph.GetModule(sourceSlot);
                if (null == module)
                    continue;

                graph.GetSlot(rack, i).RePlug(module, graph);
            }

            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            foreach (var rack in deviceGraph.GetRacks(device))
            {
                var tempPosition = 0;

                var slots = rack.GetSlots(deviceGraph).ToList();
                Slot prevSlot = null;
                // tempPosition counts the empty slots seen so far and prevSlot remembers the
                // latest one. For slots [A, empty, empty, B], slots 1 and 2 raise the count to 2,
                // and slot 3 is occupied, so slot 2 is reported.
                for (int i = 0; i < slots.Count; i++)
                {
                    var articles = slots[i].GetArticlesAll(deviceGraph).Count();
                    if (articles > 0 && tempPosition > 0)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation { Parent = device, Object = prevSlot, Rule = this });
                        // We found all the violations we need in this rack
                        break;

                    }
                    else if (articles == 0)
                    {
                        tempPosition++;
                        prevSlot = slots[i];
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

            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
