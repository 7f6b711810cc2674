/*
 * Converts the rack of an ET 200iSP station into AutomationML device items. Visible slots are
 * walked in order, and slots without a plugged module or holding a power supply are skipped. An
 * interface module is not converted as a module; it becomes a communication interface built from
 * its first network interface. Every other module goes through the base CreateModuleItem,
 * accessories are attached to each item, and items are returned in slot order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Et200IspExportConverter : ExportConverterBase
{
    public Et200IspExportConverter(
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
        // Hidden slots are excluded, so their modules never appear in the export.
        var slots = rack.GetSlots(SolutionGraph).Where(s => s.Visible);
        var result = new List<IDeviceItem>(); 

        foreach (var slot in slots)
        {

            var module = slot.PluggedModule(SolutionGraph);

            if (null == module)
            {
                continue;
            }

            // don't convert PowerSupply anymore
            var isPowerSupply = Helper.IsPowerSupply(ProductService, module.Mlfb);
            
            if (isPowerSupply)
            {
                continue;
            }

            IDeviceItem moduleItem;
            // This branch yields an ICommunicationInterface, which is used in place of a device
            // item for the interface module.
            if (Helper.IsInterfaceModule(ProductService, module.Mlfb))
            {
                // don't convert InterfaceModule -> just connect X1 Port
                var interfaceModule = GetInterfaceModuleItem(device, module);
                moduleItem = interfaceModule;
            }
            else
            {
                moduleItem = CreateModuleItem(device, module);
            }

            AddAccessories(device, module, moduleItem);

            result.Add(moduleItem);
        }

        return result;
    }

    protected ICommunicationInterface GetInterfaceModuleItem(Device device, Article module)
    {
        // NIC is already filtered for the allowed IoSystems.
        var networkInterface = GetNetworkInterfaces(module).FirstOrDefault();
        // Only the first network interface of the module is used; any further interfaces are
        // ignored.
        var cmInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);

        // Module properties, not communication properties, are written onto this interface because
        // it stands in for the whole interface module.
        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, cmInterface, EquipmentIdentifierService, module);

        this.CreateCommunicationInterfaceLogicalEndpoint(cmInterface);

        var elements = cmInterface.Elements.ToList();
        // The node is added with the interface itself as the parent item, and this happens before
        // the ports are added.
        this.AddNode(cmInterface, elements, networkInterface);


        this.AddPorts(elements, networkInterface);
        // ReplaceElements overwrites the interface's element list with the working list, unlike
        // AddElements used by the other converters.
        cmInterface.ReplaceElements(elements);

        return cmInterface;
    }
}
