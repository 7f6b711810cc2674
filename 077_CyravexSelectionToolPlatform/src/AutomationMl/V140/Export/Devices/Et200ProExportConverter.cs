/*
 * Exports a rack, its modules and their communication interfaces for devices where several logical
 * network interfaces share one physical interface. The rack's type identifier gets /15xx appended
 * when the device holds a CPU article. Module items skip power supplies; the item at slot position
 * 1 gets a firmware version, and an interface module with a CPU gets the CPU type.
 * AddModuleIoSystem collects communication interfaces in a list and merges the ports of later
 * matching network interfaces into an earlier one. It attaches the interfaces to the module item
 * only after every network interface has been handled.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class Et200ProExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ExportConverterBase(solutionGraph, productService, equipmentIdentifierService, state)
{
    /// <summary>
    /// Marks the module item as a CPU; it is used for interface modules that contain a CPU.
    /// </summary>
    private static void AddCpuDeviceItemTypeName(IDeviceItem moduleItem)
    {
        moduleItem.DeviceItemType = "CPU";
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver = false)
    {
        // A null rack yields an empty sequence; hidden slots, empty slots and power supplies add
        // nothing.
        if (rack is null)
        {
            return [];
        }

        var slots = rack.GetSlots(SolutionGraph)
            .Where(s => s.Visible);
        var result = new List<IDeviceItem>();

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);

            if (module is null || Et200ProHelper.IsPowerSupply(ProductService, module.Mlfb))
            {
                continue;
            }

            var moduleDeviceItem = CreateModuleItem(device, module);
            // Only the module at rack position 1 gets the firmware version that Et200ProHelper
            // derives from the module, the product data and the graph.
            if (slot.SlotPositionInRack == 1)
            {
                moduleDeviceItem.FirmwareVersion =
                    Et200ProHelper.GetFirmwareVersionForProfinetIm(module, ProductService, SolutionGraph);
            }

            if (Et200ProHelper.IsImWitchCpu(ProductService, module.Mlfb))
            {
                AddCpuDeviceItemTypeName(moduleDeviceItem);
            }

            AddAccessories(device, module, moduleDeviceItem);

            result.Add(moduleDeviceItem);
        }

        return result;
    }

    protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
        Identifiable? overwriteIdentifiableForId = null)
    {
        // Interfaces are collected first and attached at the end, so ports merged in by a later
        // network interface still reach the exported module item.
        var communicationInterfaces = new List<ICommunicationInterface>();
        foreach (var networkInterface in GetNetworkInterfaces(module))
        {
            // Multiple logical ports are assigned 1 physical interface (CommunicationInterface)
            var existingCommInterface = FirstMatchingCommunicationInterface(communicationInterfaces, networkInterface);
            // Merging needs a created interface whose Label equals the network interface name and
            // also one whose Name equals it; otherwise a new communication interface is created. A
            // merged network interface adds only ports: no endpoint, node or IO system.
            if (existingCommInterface != null && CommunicationInterfaceExists(communicationInterfaces, networkInterface))
            {
                AddCmInterfacePortsToExistingCmInterface(networkInterface, existingCommInterface);
                continue;
            }

            var communicationInterface =
                AutomationMlFactory.CreateCommunicationInterface(networkInterface, overwriteIdentifiableForId);

            // Exported ExternalSystemGroups are needed for working import of Tia-Portal project
            AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface, networkInterface,
                module);
            AdjustCommunicationInterface(communicationInterface, networkInterface);

            var moduleCommunicationElements = communicationInterface.Elements.ToList();
            AddPorts(moduleCommunicationElements, networkInterface);

            // A non-master interface on a non-controller gets a logical endpoint. A connected
            // interface on a controller gets a Profinet IO system. A connected Profibus master
            // interface gets a Profibus IO system.
            var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            var isNetworkInterfaceMaster = IsNetworkInterfaceMaster(networkInterface);
            var isNetworkInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);

            if (!isIoController && !isNetworkInterfaceMaster)
            {
                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
            }

            AddNode(moduleItem, moduleCommunicationElements, networkInterface);

            if (isIoController && isNetworkInterfaceConnected)
            {
                AddProfinetIoSystem(moduleCommunicationElements, networkInterface);
            }

            if (isNetworkInterfaceMaster && networkInterface.NetworkType == "Profibus" && isNetworkInterfaceConnected)
            {
                AddProfibusIoSystem(moduleCommunicationElements, networkInterface);
            }

            communicationInterface.AddElements(moduleCommunicationElements);
            communicationInterfaces.Add(communicationInterface);
        }

        foreach (var communicationInterface in communicationInterfaces)
        {
            moduleItem.AddElement(communicationInterface);
        }
    }

    private void AddCmInterfacePortsToExistingCmInterface(NetworkInterface networkInterface,
        IModelBase communicationInterface)
    {
        // to avoid communication port position mismatch
        var modulePorts = new List<IModelBase>();
        // Ports are built in a scratch list first, so their positions can be checked against the
        // existing interface before they are added.
        AddPorts(modulePorts, networkInterface);
        foreach (var port in modulePorts.OfType<ICommunicationPort>())
        {
            // A clashing port moves to one past the highest position already present. Each port is
            // added before the next is checked, so with existing ports 1 and 2, new ports 1 and 2
            // become 3 and 4. Max is reached only after a match, so its sequence is never empty.
            if (communicationInterface.Elements.OfType<ICommunicationPort>().Any(p => p.PositionNumber == port.PositionNumber))
            {
                port.PositionNumber = communicationInterface.Elements.OfType<ICommunicationPort>().Select(p => p.PositionNumber)
                    .Max() + 1;
            }

            communicationInterface.AddElement(port);
        }
    }

    private static ICommunicationInterface? FirstMatchingCommunicationInterface(
        IEnumerable<ICommunicationInterface> communicationInterfaces, IGraphElement networkInterface)
    {
        // Returns the first interface whose Label equals the network interface name, or null.
        return communicationInterfaces.FirstOrDefault(x => x.Label == networkInterface.Name);
    }

    private static bool CommunicationInterfaceExists(IEnumerable<ICommunicationInterface> communicationInterfaces,
        IGraphElement networkInterface)
    {
        return communicationInterfaces.Any(e => e.Name == networkInterface.Name);
    }

    /// <summary>
    ///     Keeps every network interface of the module, so none is left out of the export.
    /// </summary>
    /// <param name="fi">NetworkInterface</param>
    protected override bool ModuleNetworkInterfaceFilter(NetworkInterface fi, Identifiable article)
    {
        return true;
    }

    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        // The base class builds the rack and its modules first; only the type identifier is
        // changed afterwards.
        var result = base.GetRackWithModules(device, rack, rackNumber);
        var rackIdentifierTypeIdentifier =
            ProductService.GetArticlePropertyValue(device.DeviceTypeId, "AmlRackTypeIdentifier");
        // If any article returned by GetArticlesAllWithOrderOnly is in the Cpu group, /15xx is
        // appended to the device type's AmlRackTypeIdentifier, e.g. "R" becomes "R/15xx".
        // Otherwise the base result's identifier stays.
        if (device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false)
            .Where(x => ProductService.GetArticleGroupNames(x.Mlfb).Contains("Cpu")).Any())
        {
            rackIdentifierTypeIdentifier =
                ValueWithUnit.Create(rackIdentifierTypeIdentifier.AsString() + "/15xx", Unit.String);
            result.TypeIdentifier = rackIdentifierTypeIdentifier.AsString();
        }

        return result;
    }
}
