/*
 * Warns when an ET200M rack without an active backplane bus has an empty slot to the left of an
 * occupied one, and offers a correction. OnDeviceSelected records the last empty slot before the
 * first occupied slot that follows it. Correct takes that recorded slot and replugs modules
 * leftwards from it, using the globally resolved solution graph.
 */
using System;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200M, IRuleConstraintViolationCorrection
    {
        public NoGapBetweenModulesRule()
        {
            RuleType = RuleTypes.Warning;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            //if bbbActive - no ruletype
            if (device["ActiveBackplaneBus"] as string == true.ToString())
            {
                // A parameter equal to the string "True", which is what true.ToString() yields,
                // skips the check. Any other value, including no value, runs it.
                return;
            }

            foreach (Rack rack in deviceGraph.GetRacks(device))
            {
                //Beginn bei 3. Stelle Rackposition, da Stelle 1,2 AktiveBb-Modul haben können
                //andernfalls würde das "wichtigste" Problem gemeldet werden
                int freeCount = 0;
                var slots = rack.GetSlots(deviceGraph, false).ToList();
                Slot slotFree = null;
                // Scanning starts at list index 3. slotFree keeps the latest empty slot: from
                // index 3 on, slots occupied, empty, empty, occupied report the slot at index 5.
                // The break ends only this rack's scan.
                for (int i = 3; i < slots.Count; i++)
                {
                    var countArticles = slots[i].GetArticlesAll(deviceGraph, false).Count();
                    if (countArticles > 0 && freeCount > 0)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Parent = device,
                            Object = slotFree,
                                Rule = this
                        });
                        break;
                    }

                    if (countArticles == 0)
                    {
                        freeCount++;
                        slotFree = slots[i];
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

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }

        public bool Correct(RuleConstraintViolation violation)
        {
            if (violation == null)
            {
                throw new Exception("violation is null");
            }

            // An object that is not a Slot, or a slot whose Source is not a Rack, throws instead
            // of being corrected.
            var slot = violation.Object as Slot;

            if (null == slot)
            {
                throw new Exception("object in the violation is not from the type of slot.");
            }

            // This graph comes from the global fact locator, not from the graph passed when the
            // violation was recorded.
            ISolutionGraph deviceGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var rack = slot.Source as Rack;
            if (null == rack)
            {
                throw new Exception("The rack is null.");
            }

            var slotPositionInRack = slot.SlotPositionInRack;
            var slotsInRack = deviceGraph.GetSlots(rack).ToList();

            // With 7 slots and a gap at position 4, the loop visits positions 4 and 5. It replugs
            // the module from slot 5 into 4, then the one from 6 into 5. Empty next slots are
            // skipped.
            for (var slotPosition = slotPositionInRack; slotPosition < slotsInRack.Count - 1; slotPosition++)
            {
                var nextSlot = deviceGraph.GetSlot(rack, slotPosition + 1);
                var module = deviceGraph.GetModule(nextSlot);

                if (null != module)
                {
                    deviceGraph.GetSlot(rack, slotPosition)
                        .RePlug(module, deviceGraph);
                }
            }

            return true;
        }
    }
}
