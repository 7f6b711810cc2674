/*
 * Checks ET200_MP devices whose ActiveBackplaneBus property is truthy for empty slots between
 * plugged modules. For each rack it scans the visible slots from position 2 up to the last slot
 * that holds a Module target. It records a violation once a plugged slot follows more empty slots
 * than the device has slot-cover accessories. The count for each violation is kept in a dictionary
 * keyed by that violation. Correct reads the count back and then removes covers from SolutionGraph
 * or adds new ones to the device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    /// <summary>
    /// Flags an ET200_MP device with an active backplane bus when empty slots lie between plugged
    /// modules and there are too few slot covers for them. Correct adds or removes covers from the
    /// count kept with each violation.
    /// </summary>
    public class ActiveBackplaneNoGapBetweenModulesRule : BaseDeviceRuleEt200Mp, IRuleConstraintViolationCorrection
    {
        private const int StartSlotPosition = 2;
        private const string ModuleTargetType = "Module";
        /// <summary>
        /// Carries the empty-slot count from OnDeviceSelected into Correct; the count of each
        /// violation is kept in _freeSlotsCountByViolation.
        /// </summary>
        private int _freeSlotsCount;
        /// <summary>
        /// Keyed by the violation object created in OnDeviceSelected; Correct removes each entry
        /// once it has used it, and When empties the dictionary at the start of every pass.
        /// </summary>
        private readonly Dictionary<RuleConstraintViolation, int> _freeSlotsCountByViolation = new Dictionary<RuleConstraintViolation, int>();
        

        public ActiveBackplaneNoGapBetweenModulesRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (null == device)
            {
                return;
            }

            if (!device.GetProperty("ActiveBackplaneBus").IsTruthy())
            {
                return;
            }

            // Slot covers are counted once for the whole device, not per rack, so every rack is
            // compared with the same total.
            var slotCovers = device.GetArticlesAll<Accessory>(SolutionGraph).Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "SlotCover")).ToList();

            foreach (var rack in SolutionGraph.GetRacks(device).ToList())
            {
                // The count restarts per rack; each violation keeps the count of its own rack for
                // Correct.
                _freeSlotsCount = 0;

                // Only visible slots count, and lastSlot is the position of the last visible slot
                // whose target type is Module, so empty slots after the final module are never
                // treated as gaps.
                var slots = rack.GetSlots(SolutionGraph).Where(slot => slot.Visible).ToList();
                var lastSlot = slots.LastOrDefault(s => s.Target.Type == ModuleTargetType)?.SlotPositionInRack;

                // A rack without any Module-targeted slot ends the whole method, so racks after it
                // are not scanned.
                if (!lastSlot.HasValue)
                {
                    return;
                }

                foreach (var slot in slots)
                {
                    // Positions below 2 are skipped, and so is everything past the last module
                    // slot.
                    if ((slot.SlotPositionInRack < 2) || (slot.SlotPositionInRack > lastSlot)) continue;

                    var moduleIsPlugged = slot.GetArticlesAll(SolutionGraph).Any();

                    // A violation needs a plugged slot after at least one gap and more gaps than
                    // covers. Example: with 1 cover, slot 2 plugged, slots 3 and 4 empty and slot
                    // 5 plugged, the count is 2 at slot 5, which is more than 1, so a violation is
                    // stored with 2 and this rack's scan stops.
                    if (moduleIsPlugged && _freeSlotsCount > 0 && _freeSlotsCount > slotCovers.Count)
                    {
                        var constraintViolation = new RuleConstraintViolation(device, this);
                        _freeSlotsCountByViolation[constraintViolation] = _freeSlotsCount;
                        ConstraintViolations.Add(constraintViolation);
                        break;
                    }

                    // Gaps are counted only after the check, so at a plugged slot the count holds
                    // only the empty slots before it.
                    if (!moduleIsPlugged)
                    {
                        _freeSlotsCount++;
                    }
                }
            }
        }

        public override bool When()
        {
            // Each pass starts over with its own violations, as ConstraintViolations does.
            _freeSlotsCountByViolation.Clear();
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }

        public bool Correct(RuleConstraintViolation violation)
        {

            // Only violations whose Object is a Device can be corrected; any other kind returns
            // false without touching the graph.
            var device = violation.Object as Device;

            if (null == device)
            {
                return false;
            }

            // The covers are recounted from the graph as it stands when Correct runs.
            var slotCovers = device.GetArticlesAll<Accessory>(SolutionGraph).Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "SlotCover")).ToList();

            int storedFreeSlotsCount;
            // Without a stored entry, the value last left in _freeSlotsCount by OnDeviceSelected
            // or an earlier Correct is used.
            if (_freeSlotsCountByViolation.TryGetValue(violation, out storedFreeSlotsCount))
            {
                _freeSlotsCount = storedFreeSlotsCount;
                _freeSlotsCountByViolation.Remove(violation);
            }

            // The result overwrites _freeSlotsCount. Example: with a count of 1 and 3 covers, 3 -
            // 1 = 2 covers are removed. With a count of 2 and 1 cover, the else branch gives 2 - 1
            // = 1 and adds one cover.
            if (_freeSlotsCount < slotCovers.Count)
            {
                _freeSlotsCount = slotCovers.Count - _freeSlotsCount;
                RemoveSlotCover(slotCovers, _freeSlotsCount);
            }
            else
            {
                if (_freeSlotsCount > slotCovers.Count)
                {
                    _freeSlotsCount -= slotCovers.Count;
                }
                AddSlotCover(device, _freeSlotsCount);
            }
            return true;
        }

        private void RemoveSlotCover(IReadOnlyCollection<Accessory> slotCovers, int slotCoversToRemove)
        {
            for (var currentAmount = 0;
                currentAmount < slotCoversToRemove;
                currentAmount++)
            {
                // Removes covers from the front of the list, in list order.
                SolutionGraph.Remove(slotCovers.ElementAtOrDefault(currentAmount));
            }
        }

        private void AddSlotCover(Device device, int slotCount)
        {
            for (var currentAmount = 0;
                currentAmount < slotCount;
                currentAmount++)
            {
                // Each new cover uses this fixed article number; it is attached to the device
                // first and then flagged IsOrder.
                var accessory = new Accessory("6ES7590-0CA00-0AA0");
                device.Add(accessory, SolutionGraph);
                accessory.IsOrder = true;
            }
        }
    }
}
