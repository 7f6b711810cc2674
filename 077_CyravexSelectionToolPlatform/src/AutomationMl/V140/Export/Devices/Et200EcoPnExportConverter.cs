/*
 * Exports the network interfaces of a module as AutomationML communication interfaces, first
 * renaming each interface to the name the TIA Portal expects. For each interface it adds
 * communication attributes, ports, an optional logical endpoint and the node. It then adds the IO
 * system that fits the device's role: a Profinet IO system for a connected IO controller, or a
 * Profibus IO system for a connected Profibus master.
 */
using System.Linq;

using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class Et200EcoPnExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ExportConverterBase(solutionGraph, productService, equipmentIdentifierService, state)
{
    protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
        Identifiable? overwriteIdentifiableForId = null)
    {
        foreach (var networkInterface in GetNetworkInterfaces(module).ToList())
        {
            // The name is computed from the module and the interface and written onto the
            // interface object, so the communication interface created next carries it.
            networkInterface.Name = EcoPnNetworkInterfaceConverter.GetNetworkInterfaceNameForTiaPortal(module, networkInterface);
            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface,
                overwriteIdentifiableForId);

            // Exported ExternalSystemGroups are needed for working import of Tia-Portal project
            AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface, networkInterface, module);

            var moduleCommunicationElements = communicationInterface.Elements.ToList();
            AddPorts(moduleCommunicationElements, networkInterface);

            // The controller check uses only the device, so every interface of the module shares
            // its result; the master and connected states are per interface.
            var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            var isNetworkInterfaceMaster = IsNetworkInterfaceMaster(networkInterface);
            var isNetworkInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);

            if (!isIoController && !isNetworkInterfaceMaster)
            {
                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
            }

            AddNode(moduleItem, moduleCommunicationElements, networkInterface);

            // A controller or master interface skips the logical endpoint above, and only those
            // can receive an IO system here. An interface that is not connected gets none.
            if (isIoController && isNetworkInterfaceConnected)
            {
                AddProfinetIoSystem(moduleCommunicationElements, networkInterface);
            }

            if (isNetworkInterfaceMaster && networkInterface.NetworkType == "Profibus" && isNetworkInterfaceConnected)
            {
                AddProfibusIoSystem(moduleCommunicationElements, networkInterface);
            }

            communicationInterface.AddElements(moduleCommunicationElements);
            moduleItem.AddElement(communicationInterface);
        }
    }
}
