/*
 * Builds a rack for a device through the solution graph, with a zero proposed order quantity and
 * one slot for each requested count.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;

public static class Helper
{


    public const int BasisSlotCount = 1;

    public static Rack CreateNewRack(ISolutionGraph solutionGraph,Device device, int slotCount)
    {
        var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        rack.ProposedOrderQuantity = 0;

        var slotNames = new List<string>();

        for (var i = 0; i < slotCount; i++)
        {
            // Slots are named by index, so a slotCount of 3 gives "0", "1" and "2", and zero gives
            // no slots.
            slotNames.Add( $"{i:d}");
        }

        solutionGraph.CreateSlots(rack, slotNames);
        return rack;
    }
}
