/*
 * Adapts AutomationML export for ET 200pro stations in three places: rack module items,
 * communication interfaces and the rack type identifier. Rack conversion skips empty slots and
 * power supplies, sets a firmware version on the module at slot position 1, and marks IMs with a
 * CPU as "CPU" device items. Network interfaces that share a name are merged into one
 * communication interface by appending their ports with renumbered positions. All interfaces are
 * attached to the module item only after every network interface has been processed. The network
 * interface filter admits every interface, and the rack type gets "/15xx" appended when the device
 * has any article in the "Cpu" group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Et200ProExportConverter : ExportConverterBase
{
    public Et200ProExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    /// <summary>
    /// Add different DeviceItem type name for CPUs.
    /// </summary>
    private static void AddCpuDeviceItemTypeName(IDeviceItem moduleItem)
    {
        // The fixed value "CPU" replaces whatever DeviceItemType the base CreateModuleItem set.
        moduleItem.DeviceItemType = "CPU";
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver)
    {
        if (null == rack)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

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
            var isPowerSupply = Et200ProHelper.IsPowerSupply(ProductService, module.Mlfb);

            if (isPowerSupply)
            {
                continue;
            }

            var moduleItem = CreateModuleItem(device, module);

            // The firmware is chosen by slot position alone, whatever module is plugged there.
            if (slot.SlotPositionInRack == 1)
            {
                // set firmware version for im op slot 1
                moduleItem.FirmwareVersion =
                    Et200ProHelper.GetFirmwareVersionForProfinetIm(module, ProductService, SolutionGraph);
            }

            // This runs after the firmware step, so a CPU IM in slot 1 receives both the firmware
            // version and the "CPU" type.
            if (Et200ProHelper.IsImWitchCpu(ProductService, module.Mlfb))
            {
                AddCpuDeviceItemTypeName(moduleItem);
            }

            AddAccessories(device, module, moduleItem);
            result.Add(moduleItem);
        }

        return result;
    }

    protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
        Identifiable overwriteIdentifiableForId = null)
    {
        // Interfaces are collected locally so later network interfaces with the same name can be
        // merged into an earlier one; they are attached to moduleItem after the loop.
        var communicationInterfaces = new List<ICommunicationInterface>();
        foreach (var networkInterface in GetNetworkInterfaces(module))
        {
            // Check if networkinterface already exists based on Name
            // ICommunicationInterface.Label == NetworkInterface.Name
            // Only port must be added in this case 
            var communicationInterface = FirstMatchingCommunicationInterface(communicationInterfaces, networkInterface);
            // Merging needs a collected interface whose Label equals the network interface name
            // and one whose Name equals it; otherwise a new interface is created.
            if (communicationInterface != null && CommunicationInterfaceExists(communicationInterfaces, networkInterface))
            {
                // Only ports are transferred in this case; properties, node, endpoint and IO
                // systems come from the interface created first.
                AddCmInterfacePortsToExistingCmInterface(networkInterface, communicationInterface as IModelBase);
                continue;
            }

            communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, overwriteIdentifiableForId);

            AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface, networkInterface, module);

            // The adjustment runs after property values are set and before ports and node are
            // added.
            AdjustCommunicationInterface(communicationInterface, networkInterface);

            var elements = communicationInterface.Elements.ToList();
            AddPorts(elements, networkInterface);

            var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            var isNetworkInterfaceMaster = IsNetworkInterfaceMaster(networkInterface);
            var isConnected = IsNetworkInterfaceConnected(networkInterface);

            // A logical endpoint is created only for plain devices, meaning those that are neither
            // an IO controller nor a network master.
            if (!isIoController && !isNetworkInterfaceMaster)
            {
                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
            }

            AddNode(moduleItem, elements, networkInterface);

            if (isIoController && isConnected)
            {
                AddProfinetIoSystem(elements, networkInterface);
            }

            if (isNetworkInterfaceMaster && networkInterface.NetworkType == "Profibus" && isConnected)
            {
                AddProfibusIoSystem(elements, networkInterface);
            }

            communicationInterface.AddElements(elements);
            communicationInterfaces.Add(communicationInterface);
        }

        foreach (var communicationInterface in communicationInterfaces)
        {
            moduleItem.AddElement(communicationInterface);
        }
    }

    #region MultipleCmInterfacePorts

    private void AddCmInterfacePortsToExistingCmInterface(NetworkInterface networkInterface,
        IModelBase communicationInterface)
    {
        // Ports are first built into a scratch list by AddPorts, then moved one by one onto the
        // existing interface.
        var elements = new List<IModelBase>();
        AddPorts(elements, networkInterface);

        foreach (var port in elements.OfType<ICommunicationPort>())
        {
            // A clashing position becomes the current maximum plus one; for example, with existing
            // ports 1 and 2 and new ports 1 and 2, they become 3 and then 4, because each port is
            // added before the next check.
            if (communicationInterface.Elements.OfType<ICommunicationPort>()
                .Any(p => p.PositionNumber == port.PositionNumber))

            {
                port.PositionNumber = communicationInterface.Elements.OfType<ICommunicationPort>()
                    .Select(p => p.PositionNumber).Max() + 1;
            }

            communicationInterface.AddElement(port);
        }
    }

    /// <summary>
    /// Get first ICommunicationInterface with Label from parameter name.
    /// </summary>
    private static ICommunicationInterface FirstMatchingCommunicationInterface(
        IEnumerable<ICommunicationInterface> communicationInterfaces, IGraphElement networkInterface)
    {
        // This match is on Label, while CommunicationInterfaceExists compares Name.
        return communicationInterfaces.FirstOrDefault(x => x.Label == networkInterface.Name);
    }

    private static bool CommunicationInterfaceExists(IEnumerable<ICommunicationInterface> communicationInterfaces,
        IGraphElement networkInterface)
    {
        // This compares Name, unlike FirstMatchingCommunicationInterface, which matches on Label.
        return communicationInterfaces.Any(e => e.Name == networkInterface.Name);
    }

    #endregion

    /// <summary>
    /// Every network interface passes regardless of the article, so none is filtered out for this
    /// station type.
    /// </summary>
    protected override bool ModuleNetworkInterfaceFilter(NetworkInterface fi, Identifiable article)
        => true;

    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        // The base class builds the complete rack first; only its TypeIdentifier may be changed
        // afterwards.
        var res = base.GetRackWithModules(device, rack, rackNumber);
        // The rack type comes from the device type's "AmlRackTypeIdentifier" and is written back
        // only when a CPU is present.
        var rackType = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "AmlRackTypeIdentifier");

        // Any ordered article of the device in the "Cpu" group counts, wherever it is placed.
        var hasCpu = device
            .GetArticlesAllWithOrderOnly<Article>(SolutionGraph)
            .Where(x => ProductService.GetArticleGroupNames(x.Mlfb).Contains("Cpu"))
            .Any();

        if (hasCpu)
        {
            // For example, a rack type "R" becomes "R/15xx", stored as a string value and set on
            // the rack item.
            rackType = ValueWithUnit.Create(rackType.AsString() + "/15xx", Unit.String);
            res.TypeIdentifier = rackType.AsString();
        }

        return res;
    }


}
