/*
 * Builds the communication interfaces of an ET 200eco PN module during AutomationML export,
 * replacing the base step that attaches IO systems to a module item. For each network interface of
 * the module, it renames the interface to the TIA Portal form and creates a communication
 * interface from it. It then fills in properties, ports and a node, and adds a PROFINET or
 * PROFIBUS IO system depending on whether the device is an IO controller or the interface is a
 * master and connected. Each finished interface is attached to the module item.
 */
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Et200EcoPnExportConverter : ExportConverterBase
{
    public Et200EcoPnExportConverter(
        ISolutionGraph solutionGraph, 
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
        Identifiable overwriteIdentifiableForId = null)
    {
        // The interface sequence is materialized into a list before the loop assigns a new Name to
        // each interface.
        foreach (var networkInterface in GetNetworkInterfaces(module).ToList())
        {
            // TIA Texte werden etwas anderst generiert
            // IOL-1_Name = IO-Link , bei Profinet steht nur Port-1.....
            networkInterface.Name =
                EcoPnNetworkInterfaceConverter.GetNetworkInterfaceNameForTiaPortal(module, networkInterface);
            // The TIA Portal name must be set before this call, because the communication
            // interface is created from the renamed network interface.
            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, overwriteIdentifiableForId);
            
            AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface, networkInterface, module);

            // The existing elements are copied into a working list so ports, node and IO systems
            // can be appended, and they are written back in one step by AddElements.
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

            // A PROFIBUS IO system needs all three conditions: the interface is a master, its
            // NetworkType is exactly "Profibus", and it is connected.
            if (isNetworkInterfaceMaster && networkInterface.NetworkType == "Profibus" && isConnected)
            {
                AddProfibusIoSystem(elements, networkInterface);
            }

            communicationInterface.AddElements(elements);
            moduleItem.AddElement(communicationInterface);
        }
    }
}
