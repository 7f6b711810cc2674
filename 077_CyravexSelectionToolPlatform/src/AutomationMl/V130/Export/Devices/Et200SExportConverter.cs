using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Et200SExportConverter : ExportConverterBase
{
    /// <summary>
    /// Position number given to every communication interface built from an unnamed slot.
    /// </summary>
    private const int DpPositionNumber = 5;

    public Et200SExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver)
    {
        if (null == rack)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        var slots = rack.GetSlots(SolutionGraph).Where(s => s.Visible);

        // All DeviceItems new collected.
        var result = new List<IDeviceItem>();

        // last added DeviceItem
        IDeviceItem moduleItem = null;
        foreach (var slot in slots)
        {
            var plugModule = slot.PluggedModule(SolutionGraph);

            if (null == plugModule)
            {
                continue;
            }

            // hasName is true when the slot has no name; such a slot is taken as a communication
            // module.
            var hasName = string.IsNullOrEmpty(slot.Name);
            var newModuleItem = hasName
                // if no name is added for Slot... CommunicationModule is detected.
                ? CreateCommunicationInterfaceItem(plugModule, DpPositionNumber, "DP")
                : CreateModuleItem(device, plugModule);

            AddAccessories(device, plugModule, newModuleItem);

            if (null != newModuleItem)
            { 
                // For CommunicationModule no new item must be added...
                // Only add CommunicationInterface to last added DeviceItem
                if (hasName)
                {
                    // Not added to the result; its interface goes under the most recent CPU item
                    // in slot order, so it relies on a CPU slot before it.
                    AddElementToCpu(moduleItem, newModuleItem);    
                }
                else
                {
                    result.Add(newModuleItem);
                }
            }

            // Only CPU items are remembered, so non-CPU modules in between do not change the
            // target.
            if (AutomationMlStructureHelper.IsCpuModule(ProductService, plugModule))
            {
                // because of the fact that CommunicationModules need to be added to last added items...
                // we must collect all CPUs
                moduleItem = newModuleItem;
            }
        }

        return result;
    }
}
