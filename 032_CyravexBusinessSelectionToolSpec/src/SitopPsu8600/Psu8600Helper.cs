/*
 * Builds the rack and numbered slots that hold SitopPsu8600 power supplies. The rack gets a fixed
 * rack mlfb, a proposed order quantity of 0 and an Auto RackLength property, and its slots are
 * named from "0" upward.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;


namespace Cyravex.Business.SelectionTool.Specific.SitopPsu8600
{
    /// <summary>
    /// Contains logic for specific handling of Psu8600 devices.
    /// </summary>
    public static class Psu8600Helper
    {
        /// <summary>
        /// Default slot count, giving slots "0" to "6".
        /// </summary>
        private const int Psu8600SlotCount = 7;

        public static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
        {
            var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
            rack.ProposedOrderQuantity = 0;
            rack.AddProperty("RackLength", "Auto");

            return rack;
        }

        public static Rack CreateRackAndSlots(ISolutionGraph solutionGraph, Device device)
        {
            var rack = CreateRack(solutionGraph, device);
            CreateSlots(solutionGraph, rack);

            return rack;
        }

        public static bool CreateSlots(ISolutionGraph solutionGraph, Rack rack, int slotCount = Psu8600SlotCount)
        {
            // Slots are added only to a rack without any, so repeated calls never duplicate them;
            // false means none were added.
            if (rack.GetSlots(solutionGraph).Any())
            {
                return false;
            }

            // Create names like "0", "1", "2"
            var slotNames = GetSlotNames(slotCount);

            return solutionGraph.CreateSlots(rack, slotNames).Any();
        }

        private static IEnumerable<string> GetSlotNames(int slotCount)
        {
            for (var i = 0; i < slotCount; i++)
            {
                // Format d gives plain decimal digits with no padding, so slot ten would be named
                // "10".
                yield return $"{i:d}";
            }
        }
    }
}
