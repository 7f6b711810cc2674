/*
 * Creates ET200_BL devices on a rack with MLFB "6ES5710-8MA11", which gets a proposed order
 * quantity of zero, an "Auto" rack length and seventeen slots named "0" to "16". No plug rule is
 * overridden here.
 */
using System.Collections.Generic;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

/// <summary>
/// DeviceFactory for -6ES5710-8Ma11 device
/// </summary>
/// <param name="tstServiceWrapper"></param>
/// <param name="solutionGraph"></param>
/// <param name="modifyExistingDevice">If TRUE, a redundant module gets added to an already existing device. Otherwise, a new device gets created.</param>
internal class Et200BlDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice) : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    /// <summary>
    /// Keeps the constructor's graph in a field; the rack and its slots are created through it.
    /// </summary>
    private readonly ISolutionGraph _solutionGraph = solutionGraph;

    protected override string DeviceType => "ET200_BL";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        // The slot names are produced lazily and consumed by the graph's CreateSlots call for this
        // rack.
        var rack = CreateRack(_solutionGraph, device);
        var slotNames = CreateSlotNames();
        _solutionGraph.CreateSlots(rack, slotNames);
    }

    private static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
    {
        var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        rack.ProposedOrderQuantity = 0;
        rack.SetProperty("RackLength", "Auto");

        return rack;
    }

    /// <summary>
    /// Yields decimal names from start to start + quantity - 1. With the defaults 0 and 17 this
    /// gives "0", "1", … "16"; a quantity of zero or less yields nothing.
    /// </summary>
    private static IEnumerable<string> CreateSlotNames(int start = 0, int quantity = 17)
    {
        var end = start + quantity;
        for (var i = start; i < end; i++)
        {
            yield return $"{i:d}";
        }
    }
}
