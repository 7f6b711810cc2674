/*
 * Warns about an empty slot between occupied slots in the first rack of an S7_1200 device.
 * Scanning starts at the slot named "103". Only an occupied slot that follows such a gap reports
 * the violation.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class RackHasGapRule : BaseDeviceRuleS71200
    {
        public RackHasGapRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            if (!racks.Any()) return;

            // isSlot103 stays true from slot "103" onward, so every earlier slot is skipped.
            bool isSlot103 = false;
            bool isNotEmpty = false;
            bool foundViolation = false;
            List<Slot> slots = racks[0].GetSlots(deviceGraph, false).ToList();
            foreach (var slot in slots)
            {
                if (slot.Name == "103") isSlot103 = true;
                if (!isSlot103) continue;

                var module = slot.PluggedModule(deviceGraph);
                if (null == module)
                {
                    // An empty slot counts as a gap only after some counted module has been seen.
                    // Trailing empty slots never report, since reporting happens only at an
                    // occupied slot.
                    if (isNotEmpty) foundViolation = true;
                    continue;
                }

                // A module with this one order number does not mark the rack as occupied. An empty
                // slot right after it alone is therefore no gap.
                if(module.Mlfb != "6GK7277-1AA10-0AA0")
                    isNotEmpty = true;

                if (!foundViolation) continue;

                // Example: 103 holds module A, 104 is empty, and 105 holds module B. At 105, the
                // violation lists slot 104, the slot just before it.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { slots[slots.IndexOf(slot) - 1] }
                });

                return;
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
