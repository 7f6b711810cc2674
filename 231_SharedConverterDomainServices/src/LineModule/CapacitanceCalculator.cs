/*
 * Works out the DC-link capacitance of a line module configuration. It starts from the total
 * device capacitance. If the user chose the line module, it instead rebuilds the total from the
 * capacitance without the line module plus the per-module capacitance times the number of parallel
 * modules. It can then subtract the capacitance of each axis assigned to a combi slot.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.LineModule;

public static class CapacitanceCalculator
{
    public static double CalculateCapacitance(DcLinkDataInput dcLinkDataInput,
        Dictionary<string, CombiSlotType> combiAssignment, double dcLinkCapacityOnLineModule, bool userSelection,
        bool shouldRemoveInternalCapacities, int numberOfParallelConnections)
    {
        var allCapacitance = dcLinkDataInput.TotalDeviceCapacitances;
        if (userSelection)
        {
            // Example: 2000 without the line module, plus 500 per module with 3 parallel modules,
            // gives 3500.
            allCapacitance =
                dcLinkDataInput.DeviceCapacitancesWithoutLineModule + dcLinkCapacityOnLineModule * numberOfParallelConnections;
        }

        if (shouldRemoveInternalCapacities)
        {
            allCapacitance = RemoveCapacitances(allCapacitance, combiAssignment,
                dcLinkDataInput.CapacitancesByAxis);
        }

        return allCapacitance;
    }

    private static double RemoveCapacitances(double totalCapacitance,
        Dictionary<string, CombiSlotType> combiAssignedAxisIds, Dictionary<string, double> capacitancesByAxis)
    {
        var totalDeviceCapacitances = totalCapacitance;
        if (!combiAssignedAxisIds.Any())
        {
            return totalDeviceCapacitances;
        }

        // Each assignment subtracts its axis once, except axes in power-supply or sequence-control
        // slots, whose capacitance stays in the total.
        foreach (var assignedAxis in combiAssignedAxisIds)
        {
            // do not remove power supply capacitance
            if (assignedAxis.Value is not (CombiSlotType.CombiPowerSupply or CombiSlotType.SequenceControl))
            {
                // For a key missing from capacitancesByAxis, FirstOrDefault yields a default pair
                // whose Value is 0, so that axis subtracts nothing.
                totalDeviceCapacitances -=
                    capacitancesByAxis.FirstOrDefault(x => x.Key == assignedAxis.Key).Value;
            }
        }

        return totalDeviceCapacitances;
    }
}
