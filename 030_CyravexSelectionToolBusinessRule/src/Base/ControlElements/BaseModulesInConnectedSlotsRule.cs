namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.Model;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;

    /// <summary>
    /// Scan for device slots with connected modules.
    /// </summary>
    public abstract class BaseModulesInConnectedSlotsRule : PureBaseDeviceRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseModulesInConnectedSlotsRule"/> class.
        /// </summary>
        protected BaseModulesInConnectedSlotsRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Get the count of connected slots.
        /// </summary>
        /// <param name="rack">An article with flag ControlElementsDependenceSlotIndex</param>
        /// <returns>The count of connected slots.</returns>
        private int GetConnectedSlotCount(IArticle rack)
        {
            // A rack's property gives how many slots at the front are paired with the same number
            // at the back. A zero value means the rack has no pairing.
            return ProductService.GetArticlePropertyValue(rack.Mlfb, "ControlElementsDependenceSlotIndex").AsInt();
        }

        /// <summary>
        /// Gets the slot content for the given position inside the given slot list.
        /// </summary>
        /// <param name="deviceGraph">The deviceGraph.</param>
        /// <param name="slots">All slots.</param>
        /// <param name="slotPosition">Current slot position.</param>
        /// <returns>The tuple of slot and content if exists, <see langword="null"/> otherwise.</returns>
        private static Tuple<Slot, Article> GetSlotContent(ISolutionGraph deviceGraph,
            IReadOnlyList<Slot> slots, int slotPosition)
        {
            // Out-of-range positions, empty slot entries and unplugged slots all give null, so the
            // caller skips that pair.
            if (slotPosition < 0 || slots.Count <= slotPosition) return null;
            var slot = slots[slotPosition];
            if (slot == null) return null;
            var plugged = slot.PluggedArticle(deviceGraph);
            return plugged == null ? (Tuple<Slot, Article>)null : new Tuple<Slot, Article>(slot, plugged);
        }

        /// <summary>
        /// Called when a new device is selected.
        /// </summary>
        /// <param name="deviceGraph">The device graph.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null) return;

            var device = this.GetDevice(deviceGraph);

            if (null == device) return;

            foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                var count = GetConnectedSlotCount(rack);

                if (count == 0) continue;

                // Slots are taken in the order GetSlots returns, and the pairing relies on that
                // order matching rack positions.
                var slots = rack.GetSlots(deviceGraph, false).ToList();

                if (slots.Any())
                    for (int i = 0; i < count; i++)
                    {
                        const string emergencyStopSwitchGroup = "EmergencyStopSwitch";
                        
                        var frontSlotContent = GetSlotContent(deviceGraph, slots, i);

                        if(frontSlotContent == null) continue;

                        // Pairs the first slots with the last ones in order. For example, with 8
                        // slots and count 2, index 0 pairs with 6 and index 1 pairs with 7.
                        var backSlotIndex = slots.Count - (count - i);

                        var backSlotContent = GetSlotContent(deviceGraph, slots, backSlotIndex);

                        // A pair is only checked when both slots are occupied.
                        if(backSlotContent == null) continue;

                        // The pair is fine when either side holds an emergency stop switch.
                        if (ProductService.IsMemberOfArticleGroup(frontSlotContent.Item2.Mlfb, emergencyStopSwitchGroup) || ProductService.IsMemberOfArticleGroup(backSlotContent.Item2.Mlfb, emergencyStopSwitchGroup))
                            continue;

                        // Unlike the wrong-slot rule, the loop continues, so every failing pair is
                        // reported with both positions.
                        this.ConstraintViolations.Add(
                            new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { frontSlotContent.Item1.SlotPositionInRack, backSlotContent.Item1.SlotPositionInRack } });

                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);
                    }
            }
        }
    }
}
