/*
 * Turns PROFINET IO relationships from an imported AutomationML project into IO controller and IO
 * device links in the local solution graph. ConvertDevice walks every internal link that targets
 * an IO system. It finds the controller-side network interface by the link's target id and the
 * device-side interface by its source id, and forces both to the "Profinet" network type. It then
 * resolves each interface's parent device and hands the pair to IoControllerHelper. The temporary
 * communication-interface ids that the lookups rely on are removed once all links are processed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Networks;

internal class ProfinetImportConverter : ImportConverterBase
{
    public ProfinetImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
                                   IAccessoryTypeService accessoryTypeService, IAutomationProject automationProject)
        : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
    {
    }

    /// <summary>
    /// Strips the property from every identifiable in the graph, not only network interfaces.
    /// </summary>
    private void ClearCommunicationInterfaceGuids()
    {
        foreach (var identifiable in LocalSolutionGraph.GetIdentifiables())
        {
            identifiable.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        var importInterfaces = true;

        foreach (var ioDeviceLink in GetIoDeviceLinks())
        {
            var ioControllerNetworkInterface = GetIoControllerNetworkInterface(ioDeviceLink);
            // Links whose IO system matches no interface, or whose controller interface is neither
            // Ethernet nor Profinet, are skipped without error.
            if (null == ioControllerNetworkInterface)
            {
                continue;
            }
            else if (ioControllerNetworkInterface.NetworkType != "Ethernet" && ioControllerNetworkInterface.NetworkType != "Profinet")
            {
                continue;
            }
            // The interface is retyped before its parent device is checked, so it stays Profinet
            // even when the link is then skipped.
            SetProfinetType(ioControllerNetworkInterface);
            var ioControllerDevice = LocalSolutionGraph.GetParent<Device>(ioControllerNetworkInterface);

            if (null == ioControllerDevice)
            {
                continue;
            }

            var ioDeviceNetworkInterface = GetIoDeviceNetworkInterface(ioDeviceLink);
            if (null == ioDeviceNetworkInterface)
            {
                continue;
            }

            // The device-side interface is retyped whatever its original network type was.
            SetProfinetType(ioDeviceNetworkInterface);
            var ioDeviceDevice = LocalSolutionGraph.GetParent<Device>(ioDeviceNetworkInterface);

            if (null == ioDeviceDevice)
            {
                continue;
            }

            IoControllerHelper.SetIoDevice(LocalSolutionGraph, ProductService, ioDeviceDevice, importInterfaces);
            IoControllerHelper.SetIoController(LocalSolutionGraph, ProductService, ioDeviceDevice, ioControllerDevice);
        }

        // Must run after the loop, because GetIoDeviceNetworkInterface matches on the property
        // cleared here.
        ClearCommunicationInterfaceGuids();
    }

    private NetworkInterface GetIoControllerNetworkInterface(IInternalLink ioDeviceLink)
    {
        var ioSystemId = ioDeviceLink.TargetId;
        if (string.IsNullOrEmpty(ioSystemId))
        {
            return null;
        }

        return LocalSolutionGraph
            .GetIdentifiables<NetworkInterface>()
            .FirstOrDefault(i => (i["AutomationMlIoSystemId"] as string) == ioSystemId);
    }

    private IEnumerable<IInternalLink> GetIoDeviceLinks()
    {
        var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();

        return AutomationProjectInternalLinks.Where(link =>
            !string.IsNullOrEmpty(link.TargetId) &&
            !string.IsNullOrEmpty(link.TargetType) &&
            link.TargetType == internalLinkTypes.IoSystem);
    }

    private NetworkInterface GetIoDeviceNetworkInterface(IInternalLink ioDeviceLink)
    {
        var networkInterfaceId = ioDeviceLink.SourceId;
        if (string.IsNullOrEmpty(networkInterfaceId))
        {
            return null;
        }

        return LocalSolutionGraph
            .GetIdentifiables<NetworkInterface>()
            .FirstOrDefault(i => (i["AutomationMlCommunicationInterfaceId"] as string) == networkInterfaceId);
    }

    private static void SetProfinetType(INetworkInterface networkInterface)
    {
        // For example, "Ethernet" or null becomes "Profinet", while an interface already typed
        // "Profinet" is left untouched.
        if (!string.IsNullOrEmpty(networkInterface.NetworkType) && networkInterface.NetworkType == "Profinet")
        {
            return;
        }
        networkInterface.NetworkType = "Profinet";
    }

}
