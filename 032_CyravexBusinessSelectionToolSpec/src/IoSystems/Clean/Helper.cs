/*
 * Creates the device's rack under a fixed article with a proposed order quantity of 0, and gives
 * it exactly one slot named "0".
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Clean
{
    public static class Helper
    {
        private const int DefaultSlotQuantity = 1;

        public static Rack CreateRackAndSlotsForEt200Clean(Device device, ISolutionGraph solutionGraph)
        {
            var rack = CreateRackEt200Clean(solutionGraph, device);

            var slotNames = CreateSlotNames();

            solutionGraph.CreateSlots(rack, slotNames);

            return rack;
        }

        private static Rack CreateRackEt200Clean(ISolutionGraph solutionGraph, Device device)
        {
            // The graph creates the rack and attaches it to the device.
            var rack = solutionGraph.CreateRack(device, "TST_0000041-ET-200-Clean");
            rack.ProposedOrderQuantity = 0;

            return rack;
        }

        /// <summary>
        /// Names run from "0" to quantity − 1. The default quantity of 1 gives just "0", and 0
        /// gives no names.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> CreateSlotNames(int quantity = DefaultSlotQuantity)
        {
            for (var i = 0; i < quantity; ++i)
                yield return string.Format("{0:d}", i);
        }
    }
}
