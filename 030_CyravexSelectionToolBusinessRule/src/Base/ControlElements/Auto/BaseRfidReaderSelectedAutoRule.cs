/*
 * For each RFID reader slot of a rack, queues the next two slots on one side. They are queued to
 * be shown and enabled when the reader slot holds no reader module, or to be hidden and disabled
 * when it holds one. DoWorkOnSlot fills two lists while the base class walks a device's racks.
 * DoPostWorkStep applies them once per device, replaces the device subgraph, and then resets both
 * lists and the shared ErrorOrChanged flag.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto
{
    public abstract class BaseRfidReaderSelectedAutoRule : BaseRfidReaderInExtensionRackSelectedRule
    {
        /// <summary>
        /// Filled by DisableSlots during the walk of one device and emptied in DoPostWorkStep, so
        /// queued slots do not carry over to the next device.
        /// </summary>
        private readonly List<Slot> _slotsToBeEnabled = new List<Slot>();

        private readonly List<Slot> _slotsToBeDisabled = new List<Slot>();

        protected BaseRfidReaderSelectedAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void DoWorkOnSlot(ISolutionGraph solutionGraph, Device device, Rack rack,
            IOrderedEnumerable<Slot> slots, Slot affectedSlot)
        {
            var module = GetAccessoryInSlot(solutionGraph, affectedSlot);
            // An empty slot or a non-reader module counts as enabled, so the neighbours are made
            // available; only a Reader module makes them disabled.
            var isEnabled = module == null || !IsReader(module);

            // A reader slot below the highest position looks upwards; the topmost one looks
            // downwards, since no slots lie above it.
            if (slots.Max(p => p.SlotPositionInRack) != affectedSlot.SlotPositionInRack)
                DisableSlotsUpwards(affectedSlot, slots, isEnabled);
            else
                DisableSlotsDownwards(affectedSlot, slots, isEnabled);
        }

        private bool IsReader(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Reader");
        }

        protected override void DoPostWorkStep(ISolutionGraph deviceGraph, Device device)
        {
            if (!ErrorOrChanged)
                return;

            // Enabling runs before disabling, so a slot queued in both lists ends hidden and
            // disabled.
            foreach (var slot in _slotsToBeEnabled)
            {
                SetSlotProperties(slot, true);
            }

            foreach (var slot in _slotsToBeDisabled)
            {
                SetSlotProperties(slot, false);
            }

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            ErrorOrChanged = false;
            _slotsToBeDisabled.Clear();
            _slotsToBeEnabled.Clear();
        }

        private void SetSlotProperties(Slot slot, bool visibility)
        {
            slot.Visible = visibility;
            slot.IsEnabled = visibility;
        }

        private void DisableSlotsDownwards(Slot affectedSlot, IOrderedEnumerable<Slot> slots, bool isEnabled)
        {
            DisableSlots(slots, affectedSlot, -1, isEnabled);
        }

        private void DisableSlotsUpwards(Slot affectedSlot, IOrderedEnumerable<Slot> slots, bool isEnabled)
        {
            DisableSlots(slots, affectedSlot, 1, isEnabled);
        }

        private void DisableSlots(IOrderedEnumerable<Slot> slots, Slot slot, int stepSize, bool isEnabled)
        {
            int countDisabledSlots = 0;
            var nextIndex = slot.SlotPositionInRack + stepSize;
            // The condition allows exactly two passes: from position 5 with stepSize 1 it visits
            // indices 6 and 7. SlotPositionInRack doubles as an index into the ordered slots. An
            // index outside the sequence yields null from ElementAtOrDefault and is skipped but
            // still counted.
            while (countDisabledSlots <= 1)
            {
                var foundSlot = slots.ElementAtOrDefault(nextIndex);

                if (null != foundSlot)
                {
                    if (isEnabled)
                        _slotsToBeEnabled.Add(foundSlot);
                    else
                        _slotsToBeDisabled.Add(foundSlot);
                    ErrorOrChanged = true;
                }

                countDisabledSlots++;
                nextIndex += stepSize;
            }
        }

        protected override IEnumerable<Slot> GetAffectedSlots(IOrderedEnumerable<Slot> slots)
        {
            return GetRfidReaderSlots(slots.ToList());
        }
    }
}
