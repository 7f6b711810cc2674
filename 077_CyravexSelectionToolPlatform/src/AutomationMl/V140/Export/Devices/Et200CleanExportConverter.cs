/*
 * Exports a device rack as an AutomationML device item. The rack order number comes from the
 * active backplane bus when that bus is active, and from the rack otherwise. The rack then gets
 * its attributes and the module items of its visible slots. For each module, the override of
 * AddModuleIoSystem adds one communication interface per network interface, with ports, a node
 * and, for slaves, a logical endpoint. Before each interface is created, its name gets an extra
 * zero unless the module is in the IoLinkMaster group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class Et200CleanExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ExportConverterBase(solutionGraph, productService, equipmentIdentifierService, state)
{
    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        var rackDeviceItem = AutomationMlFactory.CreateDeviceItem(rack.Name);


        // When the active backplane bus is active for the device, the rack order number comes from
        // the helper instead of from the rack itself.
        var mlfb = ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device)
            ? ActiveBackplaneBusHelper.GetRackMlfb(device)
            : rack.Mlfb;

        // Falls back to the rack's own order number when the chosen value is null or empty, e.g.
        // an active bus whose helper returns "" still exports rack.Mlfb.
        if (string.IsNullOrEmpty(mlfb))
        {
            mlfb = rack.Mlfb;
        }

        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, EquipmentIdentifierService, mlfb, rackNumber,
            rackDeviceItem, rack);
        ChangeRackTypeIdentifier(device, rackDeviceItem);

        var moduleDeviceItems = CreateRackModuleItems(device, rack);

        // The module sequence is handed to the rack item as its element set through
        // ReplaceElements.
        rackDeviceItem.ReplaceElements(moduleDeviceItems);

        return rackDeviceItem;
    }


    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver = false)
    {
        // The query is lazy, so module items and their accessories are built only when the caller
        // enumerates the result, and again on each enumeration. Hidden slots and slots without a
        // plugged module produce nothing.
        return rack.GetSlots(SolutionGraph)
            .Where(s => s.Visible)
            .Select(slot => slot.PluggedModule(SolutionGraph))
            .FilterNull()
            .Select(module =>
            {
                var moduleDeviceItem = CreateModuleItem(device, module);
                AddAccessories(device, module, moduleDeviceItem);
                return moduleDeviceItem;
            });
    }

    protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
        Identifiable? overwriteIdentifiableForId = null)
    {
        foreach (var networkInterface in GetNetworkInterfaces(module).ToList())
        {
            // The rename is written onto the network interface object itself before the
            // communication interface is created from it. Insert at index 1 needs a name at least
            // one character long.
            if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "IoLinkMaster"))
            {
                // workaround to replace networkInterface.Name with e.g. "X01.1" insteadOf "X1.1" in at-file export
                networkInterface.Name = networkInterface.Name.Insert(1, "0");
            }

            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface,
                overwriteIdentifiableForId);

            // Exported ExternalSystemGroups are needed for working import of Tia-Portal project
            AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface, networkInterface, module);

            // Ports and the node are gathered in a working list seeded with the interface's
            // current elements, then attached back in one AddElements call.
            var moduleCommunicationElements = communicationInterface.Elements.ToList();
            AddPorts(moduleCommunicationElements, networkInterface);

            // Only an interface that is neither on an IO controller nor a master gets a logical
            // endpoint. The controller check depends on the device alone, so it gives the same
            // answer for every interface. Unlike the EcoPn and Pro converters, this one adds no
            // Profinet or Profibus IO system.
            var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            var isNetworkInterfaceMaster = IsNetworkInterfaceMaster(networkInterface);

            if (!isIoController && !isNetworkInterfaceMaster)
            {
                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
            }

            AddNode(moduleItem, moduleCommunicationElements, networkInterface);

            communicationInterface.AddElements(moduleCommunicationElements);
            moduleItem.AddElement(communicationInterface);
        }
    }
}
