/*
 * Links imported IO devices to their IO controllers in the local solution graph. ConvertDevice
 * walks the project's internal links that target an IO system. For each link it finds the
 * controller interface by its stored IO system id and the device interface by its stored
 * communication interface id. It sets both interfaces to Profinet, then registers the device's
 * parent Device with the controller's parent Device. Once every link is handled, the communication
 * interface ids are stripped from all identifiables.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Networks;

internal class ProfinetImportConverter : ImportConverterBase
{
    public ProfinetImportConverter(ISolutionGraph localSolutionGraph,
        IProductService productService,
        IAccessoryTypeService accessoryTypeService,
        IAutomationProject automationProject)
        : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
    {
    }

    private void ClearCommunicationInterfaceGuids()
    {
        // Runs only after the link loop, because GetIoDeviceNetworkInterface matches on this
        // property.
        foreach (Identifiable identifiable in this.LocalSolutionGraph.GetIdentifiables())
        {
            identifiable.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        foreach (IInternalLink ioDeviceLink in this.GetIoDeviceLinks())
        {
            NetworkInterface ioController = this.GetIoControllerNetworkInterface(ioDeviceLink);

            // Only Ethernet or Profinet controllers are kept, and Ethernet ones become Profinet at
            // the next step. A missing controller or any other network type skips the link.
            if (null == ioController ||
                (ioController.NetworkType != "Ethernet" && ioController.NetworkType != "Profinet"))
            {
                continue;
            }
            
            // The type is rewritten before the parent checks, so an interface keeps the Profinet
            // type even if a later check skips this link.
            SetProfinetType(ioController);
            Device ioControllerDevice = this.LocalSolutionGraph.GetParent<Device>(ioController);

            if (null == ioControllerDevice)
            {
                continue;
            }

            NetworkInterface ioDevice = this.GetIoDeviceNetworkInterface(ioDeviceLink);

            if (null == ioDevice)
            {
                continue;
            }
            
            SetProfinetType(ioDevice);
            Device ioDeviceDevice = this.LocalSolutionGraph.GetParent<Device>(ioDevice);

            if (null == ioDeviceDevice)
            {
                continue;
            }
            
            // The device's parent is flagged first, then linked to the controller's parent.
            IoControllerHelper.SetIoDevice(this.LocalSolutionGraph, this.ProductService, ioDeviceDevice, true);
            IoControllerHelper.SetIoController(this.LocalSolutionGraph, this.ProductService, ioDeviceDevice,
                ioControllerDevice);
        }

        this.ClearCommunicationInterfaceGuids();
    }

    private NetworkInterface? GetIoControllerNetworkInterface(IInternalLink ioDeviceLink)
    {
        string? ioSystemId = ioDeviceLink.TargetId;

        if (string.IsNullOrEmpty(ioSystemId))
        {
            return null;
        }

        // The first interface whose IO system id equals the link target wins. With no match the
        // result is null and ConvertDevice skips the link.
        return this.LocalSolutionGraph.GetIdentifiables<NetworkInterface>()
            .FirstOrDefault(i => i["AutomationMlIoSystemId"] as string == ioSystemId);
    }

    private IEnumerable<IInternalLink> GetIoDeviceLinks()
    {
        IInternalLinkTypes internalLinkTypes = this.AutomationMlFactory.CreateInternalLinkTypes();

        // Links with an empty target id or target type are dropped, so TargetId is non-empty for
        // every link returned.
        return this.AutomationProjectInternalLinks.Where(link =>
            !string.IsNullOrEmpty(link.TargetId) && !string.IsNullOrEmpty(link.TargetType) &&
            link.TargetType == internalLinkTypes.IoSystem);
    }

    private NetworkInterface? GetIoDeviceNetworkInterface(IInternalLink ioDeviceLink)
    {
        string? networkInterfaceId = ioDeviceLink.SourceId;

        if (string.IsNullOrEmpty(networkInterfaceId))
        {
            return null;
        }
        
        return this.LocalSolutionGraph.GetIdentifiables<NetworkInterface>().FirstOrDefault(i =>
            i["AutomationMlCommunicationInterfaceId"] as string == networkInterfaceId);
    }

    private static void SetProfinetType(INetworkInterface networkInterface)
    {
        // An interface that is already Profinet is left alone. A null, empty or other type is
        // overwritten.
        if (!string.IsNullOrEmpty(networkInterface.NetworkType) && networkInterface.NetworkType == "Profinet")
        {
            return;
        }
        
        networkInterface.NetworkType = "Profinet";
    }
}
