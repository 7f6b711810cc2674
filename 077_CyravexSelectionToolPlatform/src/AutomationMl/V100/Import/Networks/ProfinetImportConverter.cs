/*
 * Connects imported IO devices to their IO controllers in the local solution graph. Each internal
 * link whose target is an IO system is resolved to two network interfaces: the controller side by
 * its stored IO system id and the device side by its stored communication interface id. Both
 * interfaces are switched to Profinet, and the owning devices are then linked through
 * IoControllerHelper. A link is skipped when any piece cannot be resolved. Once all links are
 * handled, the communication interface id property is stripped from every identifiable, so later
 * lookups by that id find nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Networks;

internal class ProfinetImportConverter : ImportConverterBase
{
    // ReSharper disable once TooManyDependencies
    public ProfinetImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IAccessoryTypeService accessoryTypeService, IAutomationProject automationProject) : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
    {
    }

    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        foreach (var ioDeviceLink in GetIoDeviceLinks())
        {
            var ioController = GetIoControllerNetworkInterface(ioDeviceLink);
            if (null == ioController) continue;

            // Only Ethernet or Profinet controllers qualify, and an Ethernet one is rewritten to
            // Profinet on the next line; the device-side interface gets no such type check.
            if (ioController.NetworkType != "Ethernet" && ioController.NetworkType != "Profinet") continue;

            SetProfinetType(ioController);

            var ioControllerDevice = LocalSolutionGraph.GetParent<Device>(ioController);
            if (null == ioControllerDevice) continue;

            var ioDeviceInterface = GetIoDeviceNetworkInterface(ioDeviceLink);
            if (null == ioDeviceInterface) continue;

            SetProfinetType(ioDeviceInterface);

            var ioDevice = LocalSolutionGraph.GetParent<Device>(ioDeviceInterface);
            if (null == ioDevice) continue;

            IoControllerHelper.SetIoDevice(LocalSolutionGraph, ProductService, ioDevice, true);
            IoControllerHelper.SetIoController(LocalSolutionGraph, ProductService, ioDevice, ioControllerDevice);
        }

        // Runs once after the loop, even when no link matched, because the lookups above depend on
        // these ids.
        ClearCommunicationInterfaceGuids();
    }

    private NetworkInterface? GetIoControllerNetworkInterface(IInternalLink ioDeviceLink)
    {
        var ioSystemId = ioDeviceLink.TargetId;
        if (string.IsNullOrEmpty(ioSystemId)) return null;

        // With several interfaces sharing the id, the first one in graph order wins; with none,
        // the result is null and the link is skipped.
        return LocalSolutionGraph.GetIdentifiables<NetworkInterface>()
            .FirstOrDefault(i => i["AutomationMlIoSystemId"] as string == ioSystemId);
    }

    private IEnumerable<IInternalLink> GetIoDeviceLinks()
    {
        var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
        return AutomationProjectInternalLinks.Where(link => !string.IsNullOrEmpty(link.TargetId) && !string.IsNullOrEmpty(link.TargetType) && link.TargetType == internalLinkTypes.IoSystem);
    }

    private NetworkInterface? GetIoDeviceNetworkInterface(IInternalLink ioDeviceLink)
    {
        var networkInterfaceId = ioDeviceLink.SourceId;
        if (string.IsNullOrEmpty(networkInterfaceId)) return null;

        return LocalSolutionGraph.GetIdentifiables<NetworkInterface>()
            .FirstOrDefault(i => i["AutomationMlCommunicationInterfaceId"] as string == networkInterfaceId);
    }

    private void ClearCommunicationInterfaceGuids()
    {
        foreach (var identifiable in LocalSolutionGraph.GetIdentifiables())
        {
            identifiable.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    private static void SetProfinetType(INetworkInterface networkInterface)
    {
        // An empty, null or other type, such as "Ethernet", is overwritten; "Profinet" is left
        // untouched.
        if (!string.IsNullOrEmpty(networkInterface.NetworkType) && networkInterface.NetworkType == "Profinet") return;

        networkInterface.NetworkType = "Profinet";
    }
}
