/*
 * Warns when a rack of an ET200_ISP device has an empty slot followed by a plugged one, and can
 * move a module to close the gap. OnDeviceSelected scans each rack's slots from index 1 onward and
 * reports, per rack, the latest empty slot seen before the first plugged slot that follows it.
 * Correct takes such a violation, reads the slot and its rack, and re-plugs the module from the
 * following slot into the lowest empty slot at or before the reported one.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200Isp, IRuleConstraintViolationCorrection
    {
        public NoGapBetweenModulesRule()
        {
            RuleType = "Warning";
        }

        /// <summary>
        /// Expects the violation shape built in OnDeviceSelected: Object must be the gap Slot, and
        /// its Source must be its Rack; anything else throws. Once these checks pass it returns
        /// true, even when nothing is moved.
        /// </summary>
        public bool Correct(RuleConstraintViolation violation)
        {
            if (violation is null)
            {
                throw new Exception("violation is null");
            }

            if (violation.Object is not Slot slotViolation)
            {
                throw new Exception("object in the violation is not from the type of slot.");
            }

            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (slotViolation.Source is not Rack rack)
            {
                throw new Exception("The rack is null.");
            }

            var startSlotPosition = slotViolation.SlotPositionInRack;
            // Lists the empty slots at or before the reported position, lowest first. With slots 1
            // and 2 empty and slot 3 plugged, the report names slot 2 and this list holds 1 then
            // 2.
            var slots = graph.GetSlots(rack).Where(slo => slo.SlotPositionInRack <= startSlotPosition && null == graph.GetModule(slo))
                                           .OrderBy(slo => slo.SlotPositionInRack)
                                           .ToList();
            // The module comes from the slot that GetSuccessorSlot returns. If that is slot 3 in
            // the example, its module moves to slot 1.
            var slot = slotViolation.GetSuccessorSlot(graph);
            if (null != slot && slots.Count > 0)
            {
                var module = graph.GetModule(slot);
                slots.First().RePlug(module, graph);
                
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

            foreach (var rack in deviceGraph.GetRacks(device))
            {
                var countEmptySlots = 0;
                var slots = rack.GetSlots(deviceGraph).ToList();
                Slot containerSlot = null;
                // Index 0 is never checked, so only gaps from slot 1 onward are reported.
                for (var i = 1; i < slots.Count; i++)
                {
                    var modules = slots[i].GetArticlesAll(deviceGraph).Count();

                    if (modules > 0 && countEmptySlots > 0)
                    {
                        ConstraintViolations.Add(new Rule.RuleConstraintViolation
                                                     {
                                                         Parent = device,
                                                         Object = containerSlot,
                                                         Rule = this
                                                     });
                        // One violation per rack is recorded; the loop then moves on to the next
                        // rack.
                        break;
                    }

                    if (modules == 0)
                    {
                        countEmptySlots++;
                        containerSlot = slots[i];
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

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
