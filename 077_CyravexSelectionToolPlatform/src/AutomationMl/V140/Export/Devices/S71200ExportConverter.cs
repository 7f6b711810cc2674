/*
 * Exports the modules of an S7-1200 rack. Each visible slot with a plugged module becomes a module
 * item that carries its accessories and any signal boards plugged into the module's own slots.
 * Slots whose names start with 0. are left out, and the slots 0-A and 0-B get fixed high
 * positions. Signal boards are built through the overridable CreateSignalBoardModuleItem and sit
 * at position 3 under their module.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class S71200ExportConverter : ExportConverterBase
{
    private const string ExcludedSlotStart = "0.";

    private const int SignalBoardPositionNumber = 3;

    public S71200ExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    { }

    private void AddSignalBoard(Device device, Module module, IDeviceItem moduleItem)
    {
        // Walks the module's outgoing Slot associations. Empty slots are skipped, and each plugged
        // module becomes a child of the module item.
        var slots = SolutionGraph.GetOutgoingAssociations(module).OfType<Slot>();
        foreach (var slot in slots)
        {
            var signalBoard = slot.PluggedModule(SolutionGraph);
            if (null == signalBoard)
            {
                continue;
            }

            var signalBoardItem = CreateSignalBoardModuleItem(device, signalBoard);

            moduleItem.AddElement(signalBoardItem);
        }
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
    {
        if (null == rack)
        {
            // A null rack yields no items instead of failing.
            return Array.Empty<IDeviceItem>();
        }

        var slots = rack.GetSlots(SolutionGraph, false)
            .Where(s => s.Visible);

        var deviceItems = new List<IDeviceItem>();

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);
            if (null == module)
            {
                continue;
            }

            // A slot named 0.1 is skipped, but 0-A is kept, because only the 0. prefix is
            // excluded.
            if (!string.IsNullOrEmpty(slot.Name) && slot.Name.StartsWith(ExcludedSlotStart))
            {
                continue;
            }

            var deviceItem = CreateModuleItem(device, module);

            // Overrides the position from CreateModuleItem, placing 0-A at 1000 and 0-B at 2000.
            if (slot.Name == "0-A")
            {
                deviceItem.PositionNumber = 1000;
            }

            if (slot.Name == "0-B")
            {
                deviceItem.PositionNumber = 2000;
            }

            AddAccessories(device, module, deviceItem);
            AddSignalBoard(device, module, deviceItem);

            deviceItems.Add(deviceItem);
        }

        return deviceItems;
    }

    protected virtual IDeviceItem CreateSignalBoardModuleItem(Device device, Module signalBoard)
    {
        var deviceItem = CreateModuleItem(device, signalBoard);
        // Every signal board gets position 3, whichever slot of the module it is plugged into.
        deviceItem.PositionNumber = SignalBoardPositionNumber;
        return deviceItem;
    }
}
