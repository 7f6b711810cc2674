/*
 * Warns when an ET200 AL rack has an empty slot followed by an occupied one, and can close such a
 * gap. OnDeviceSelected walks each rack's slots from index 1 and records at most one violation per
 * rack, pointing at the latest free slot seen before an occupied one. Correct, given such a
 * violation, moves the module from the slot after the reported one into a free slot at or before
 * it. It works on the global solution graph.
 */
using System;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    /// <summary>
    /// Rule to ensure that no free slots follow occupied slots and fix them if there're some.
    /// Reason: no area can handle a gap between two modules.
    /// </summary>
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200Al, IRuleConstraintViolationCorrection
    {
        #region Constructor

        public NoGapBetweenModulesRule()
        {
            RuleType = "Warning";
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Throws on a null violation, on an object that is not a Slot, or on a slot whose source
        /// is not a Rack; otherwise it returns true, also when nothing was moved.
        /// </summary>
        public bool Correct(RuleConstraintViolation violation)
        {
            if (null == violation) throw new Exception("violation is null");

            if (!(violation.Object is Slot slot))
                throw new Exception("object in the violation is not from the type of slot.");

            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (!(slot.Source is Rack rack))
                throw new Exception("The rack is null.");

            var startSlotPosition = slot.SlotPositionInRack;
            // Collects free slots at or before the reported position, ordered by position. The
            // reported slot itself is preferred below, with the lowest free slot as fallback.
            var freeSlots = graph.GetSlots(rack)
                .Where(slo => slo.SlotPositionInRack <= startSlotPosition && null == graph.GetModule(slo))
                .OrderBy(slo => slo.SlotPositionInRack)
                .ToList();

            // Example: slot 1 occupied, slot 2 free and slot 3 occupied give a violation on slot
            // 2. freeSlots is [2] and nextSlot is slot 3, so the module from slot 3 is replugged
            // into slot 2.
            var nextSlot = slot.GetSuccessorSlot(graph);

            if (null != nextSlot && freeSlots.Count > 0)
            {
                var nextModule = graph.GetModule(nextSlot);
                var freeSlot = freeSlots.FirstOrDefault(slot => slot.SlotPositionInRack == startSlotPosition)
                               ?? freeSlots.First();

                freeSlot.RePlug(nextModule, graph);
            }

            return true;
        }

        #endregion

        #region Protected Methods
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            var racks = deviceGraph.GetRacks(device);
            foreach (var rack in racks)
            {
                var countFree = 0;

                var slots = rack.GetSlots(deviceGraph)
                               .ToList()
                               ;
                Slot firstSlot = null;

                // Index 0 is never examined, so it neither counts as free nor triggers a
                // violation.
                for (var i = 1; i < slots.Count; i++)
                {
                    var moduleCount = slots[i].GetArticlesAll(deviceGraph).Count();

                    // The break limits the report to one violation per rack. firstSlot holds the
                    // most recent free slot: with slots 1 and 2 free and slot 3 occupied, it is
                    // slot 2.
                    if (moduleCount > 0 && countFree > 0)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Parent = device,
                            Object = firstSlot,
                            Rule = this
                        });
                        break;
                    }

                    if (moduleCount == 0)
                    {
                        countFree++;
                        firstSlot = slots[i];
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }

        #endregion
    }
}
