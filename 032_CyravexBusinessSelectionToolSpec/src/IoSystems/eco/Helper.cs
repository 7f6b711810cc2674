/*
 * Creates a rack under one of two articles and gives it slots named from "0" upward, with a
 * default of one slot. The plain variant and the PN variant differ only in the rack article used.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.eco
{
    public static class Helper
    {
        public const int DefaultSlotQuantity = 1;

        public static Rack CreateRackAndSlotsForEco(Device device, ISolutionGraph solutionGraph)
        {
            var rack = CreateRackEco(solutionGraph, device);

            var slotNames = CreateSlotNames();

            solutionGraph.CreateSlots(rack, slotNames);

            return rack;
        }

        public static Rack CreateRackAndSlotsForEcoPn(Device device, ISolutionGraph solutionGraph)
        {
            var rack = CreateRackEcoPn(solutionGraph, device);

            var slotNames = CreateSlotNames();

            solutionGraph.CreateSlots(rack, slotNames);

            return rack;
        }

        public static Rack CreateRackEco(ISolutionGraph solutionGraph, Device device)
        {
            var rack = solutionGraph.CreateRack(device, "TST_0000015-ET-200-ECO");
            // The rack's proposed order quantity is set to 0.
            rack.ProposedOrderQuantity = 0;

            return rack;
        }

        public static Rack CreateRackEcoPn(ISolutionGraph solutionGraph, Device device)
        {
            var rack = solutionGraph.CreateRack(device, "6ES7194-6GA00-0AA0");
            rack.ProposedOrderQuantity = 0;

            return rack;
        }

        /// <summary>
        /// A quantity of n yields "0" to "n − 1". A quantity of zero or less yields nothing.
        /// </summary>
        public static IEnumerable<string> CreateSlotNames(int quantity = DefaultSlotQuantity)
        {
            for (var i = 0; i < quantity; ++i)
                yield return String.Format("{0:d}", i);
        }
    }
}
