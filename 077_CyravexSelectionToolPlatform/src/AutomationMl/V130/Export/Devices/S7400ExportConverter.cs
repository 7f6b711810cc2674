using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;
internal class S7400ExportConverter : ExportConverterBase
{
    public S7400ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    /// <summary>
    /// Each network interface of the module becomes one built-in communication interface, carrying
    /// its ports, node and any IO system.
    /// </summary>
    protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module, Identifiable overwriteIdentifiableForId = null)
    {
        // add network interfaces as communication interfaces
        foreach (NetworkInterface networkInterface in GetNetworkInterfaces(module).ToList())
        {
            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, null);
            communicationInterface.BuiltIn = true;

            /* [Defect ID:AT-63173 | Description:NIC AMl filen inneholder tomme communication interface elementer]
             * Do not assign a name to Built-in CEs. */
            if (!module.Mlfb.Equals("6GK7443-5DX05-0XE0", StringComparison.InvariantCultureIgnoreCase))
            {
                communicationInterface.Label = networkInterface.Name ?? string.Empty;
            }

            // Ports, node and IO systems are collected in this copy and only written back by
            // ReplaceElements below, so that call must stay after every step that appends to it.
            var communicationPorts = communicationInterface.Elements.ToList();

            // add ports
            AddPorts(communicationPorts, networkInterface);

            bool isIoControllerDevice = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            bool isMasterNetworkInterface = IsNetworkInterfaceMaster(networkInterface);
            bool isConnected = IsNetworkInterfaceConnected(networkInterface);

            // add logical end point if device is NOT an IO controller AND network interface is NOT master
            if (!isIoControllerDevice && !isMasterNetworkInterface)
            {
                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
            }

            AddNode(moduleItem, communicationPorts, networkInterface);

            // add ProfinetIoSystem for communication interface for CPU devices
            if (isIoControllerDevice && isConnected)
            {
                AddProfinetIoSystem(communicationPorts, networkInterface);
            }

            // add ProfibusMaster for Profibus communication interface
            if (isMasterNetworkInterface && networkInterface.NetworkType == "Profibus" && isConnected)
            {
                AddProfibusIoSystem(communicationPorts, networkInterface);
            }

            communicationInterface.ReplaceElements(communicationPorts);
            moduleItem.AddElement(communicationInterface);
        }
    }
}
