/*
 * Builds the module items of a rack whose slots mix interface modules and peripheral modules. An
 * interface module becomes a single communication interface built from its first network
 * interface, carrying module attributes, a logical endpoint, a node and ports. That interface
 * itself serves as the slot's device item. Other modules use the base class's module item, and
 * both kinds get their accessories.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140;
using Cyravex.Aml.Apc.V140.Interface;

using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class Et200IspExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ExportConverterBase(solutionGraph, productService, equipmentIdentifierService, state)
{
    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver = false)
    {
        // The list is filled eagerly, so each module item is created once, when this method runs.
        // Hidden slots and empty slots are skipped.
        var slots = rack.GetSlots(SolutionGraph)
            .Where(s => s.Visible);
        var result = new List<IDeviceItem>();

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);

            if (module is null)
            {
                continue;
            }


            IDeviceItem moduleDeviceItem;

            // For an interface module, the returned communication interface is used directly as
            // the slot's device item.
            if (Helper.IsInterfaceModule(ProductService, module.Mlfb))
            {
                // Interface Module with single Network (similar to ExportConverter)
                var interfaceCm = GetInterfaceModuleItem(device, module);
                moduleDeviceItem = interfaceCm;
            }
            else
            {
                // Peripherie Modul (similar EcoPn Modul)
                moduleDeviceItem = CreateModuleItem(device, module);
            }

            AddAccessories(device, module, moduleDeviceItem);
            result.Add(moduleDeviceItem);
        }

        return result;
    }

    protected ICommunicationInterface GetInterfaceModuleItem(Device device, Article module)
    {
        // Only the first network interface of the module is exported; any others are left out.
        var networkInterface = GetNetworkInterfaces(module).FirstOrDefault();
        var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);

        // Exported ExternalSystemGroups are needed for working import of Tia-Portal project
        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, communicationInterface,
            EquipmentIdentifierService, module);
        // The endpoint is created with no controller or master check. The node is attached to the
        // communication interface itself rather than to a separate module item.
        CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
        var moduleCommunicationElements = communicationInterface.Elements.ToList();
        AddNode(communicationInterface, moduleCommunicationElements, networkInterface);

        // Ports are appended after the node, and ReplaceElements then sets the collected list as
        // the interface's elements.
        AddPorts(moduleCommunicationElements, networkInterface);

        communicationInterface.ReplaceElements(moduleCommunicationElements);
        return communicationInterface;
    }
}
