/*
 * Overrides how a rack becomes module items for this controller family. Each visible slot with a
 * plugged module becomes a module item with its accessories, unless the slot name starts with
 * "0.". The module plugged into a module's first outgoing slot is nested under it as a signal
 * board item. Slots "0-A" and "0-B" get fixed positions of 1000 and 2000.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class S71200ExportConverter : ExportConverterBase
{
    /// <summary>
    /// Slots whose names start with this prefix are skipped entirely.
    /// </summary>
    private const string ExcludedSlotStart = "0.";

    public S71200ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    private void AddSignalBoard(Cyravex.Business.SelectionTool.Model.Device device, Module module, IDeviceItem moduleItem)
    {
        // Only the first slot among the module's outgoing associations is checked; any later slots
        // are ignored.
        var relevantSlot = SolutionGraph.GetOutgoingAssociations(module).OfType<Slot>().FirstOrDefault();

        if (null == relevantSlot)
        {
            return;
        }

        var signalBoard = relevantSlot.PluggedModule(SolutionGraph);

        if (null == signalBoard)
        {
            return;
        }

        var deviceItem = CreateSignalBoardModuleItem(device, signalBoard);
        moduleItem.AddElement(deviceItem);
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Cyravex.Business.SelectionTool.Model.Device device, Rack rack, bool withConnectionReceiver)
    {
        // A null rack yields an empty sequence instead of failing.
        if (null == rack)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        // Hidden slots are dropped before any other check.
        var slots = rack.GetSlots(SolutionGraph).Where(s => s.Visible);

        var result = new List<IDeviceItem>();

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);

            if (null == module)
            {
                continue;
            }

            // For example, slot "0.1" with a module is skipped, while "0-A" passes because it does
            // not start with "0.".
            if (!string.IsNullOrEmpty(slot.Name) && slot.Name.StartsWith(ExcludedSlotStart))
            {
                continue;
            }

            var createModuleItem = CreateModuleItem(device, module);
            // These fixed numbers override the position that CreateModuleItem assigned.
            if (slot.Name == "0-A")
            {
                createModuleItem.PositionNumber = 1000;
            }

            if (slot.Name == "0-B")
            {
                createModuleItem.PositionNumber = 2000;
            }

            AddAccessories(device, module, createModuleItem);
            // Accessories are attached before the signal board, so the board comes after them
            // among the module's children.
            AddSignalBoard(device, module, createModuleItem);

            result.Add(createModuleItem);
        }

        return result;
    }

    private IDeviceItem CreateSignalBoardModuleItem(Cyravex.Business.SelectionTool.Model.Device device, Module signalBoard)
    {
        var newModuleItem = CreateModuleItem(device, signalBoard);
        // A signal board is a normal module item plus the extra attributes added by this helper.
        AutomationMlAttributesHelper.AddSignalBoardPropertyValues(newModuleItem);

        return newModuleItem;
    }
}
