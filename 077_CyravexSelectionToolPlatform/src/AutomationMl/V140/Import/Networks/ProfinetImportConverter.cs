/*
 * Turns imported AutomationML IO-system links into controller and IO device relations on the local
 * solution graph. Each internal link that targets an IO system is resolved to two network
 * interfaces. The link's target id is matched against the stored IO system id property to find the
 * controller interface, and its source id against the stored communication interface id property
 * to find the device interface. Both interfaces are set to Profinet, and their parent devices are
 * then tied together as IO device and controller. The communication interface id property is
 * stripped from every identifiable afterwards, so lookups by it must finish first.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using IAutomationProject = Cyravex.Aml.Apc.Common.Interface.IAutomationProject;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Networks
{
    internal class ProfinetImportConverter : ImportConverterBase
    {
        public ProfinetImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IAccessoryTypeService accessoryTypeService, IAutomationProject automationProject) : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
        {
        }

        private void ClearCommunicationInterfaceGuids()
        {
            foreach (var identifiable in LocalSolutionGraph.GetIdentifiables())
            {
                identifiable.RemoveProperty("AutomationMlCommunicationInterfaceId");
            }
        }

        /// <summary>
        /// Any link whose interfaces or parent devices cannot be resolved is skipped without error,
        /// and the loop goes on.
        /// </summary>
        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            foreach (var ioDeviceLink in GetIoDeviceLinks())
            {
                var ioControllerNetworkInterface = GetIoControllerNetworkInterface(ioDeviceLink);
                if (null == ioControllerNetworkInterface)
                {
                    continue;
                }
                // Only Ethernet or Profinet controller interfaces go on. The retyping below
                // happens before the parent check, so an interface without a parent device is
                // still changed to Profinet.
                if(ioControllerNetworkInterface.NetworkType != "Ethernet" && ioControllerNetworkInterface.NetworkType != "Profinet"){
                    continue;
                }
                SetProfinetType(ioControllerNetworkInterface);
                var ioControllerDevice = LocalSolutionGraph.GetParent<Device>(ioControllerNetworkInterface);
                if (null == ioControllerDevice)
                {
                    continue;
                }
                // The device interface's existing type is not checked; it becomes Profinet
                // whatever it was.
                var ioDeviceNetworkInterface = GetIoDeviceNetworkInterface(ioDeviceLink);
                if (null == ioDeviceNetworkInterface)
                {
                    continue;
                }
                SetProfinetType(ioDeviceNetworkInterface);
                var ioDeviceDevice = LocalSolutionGraph.GetParent<Device>(ioDeviceNetworkInterface);
                if (null == ioDeviceDevice)
                {
                    continue;
                }
                IoControllerHelper.SetIoDevice(LocalSolutionGraph, ProductService, ioDeviceDevice, true);
                IoControllerHelper.SetIoController(LocalSolutionGraph, ProductService, ioDeviceDevice, ioControllerDevice);
            }

            // This runs after the loop because GetIoDeviceNetworkInterface finds device interfaces
            // through this property.
            ClearCommunicationInterfaceGuids();
        }

        private NetworkInterface GetIoControllerNetworkInterface(IInternalLink ioDeviceLink)
        {
            var ioSystemId = ioDeviceLink.TargetId;
            if (string.IsNullOrEmpty(ioSystemId))
            {
                return null;
            }
            // With several interfaces sharing an IO system id, the first match wins; with none,
            // null is returned and the link is skipped.
            return LocalSolutionGraph.GetIdentifiables<NetworkInterface>()
                .FirstOrDefault(i => i["AutomationMlIoSystemId"] as string == ioSystemId);
        }

        private IEnumerable<IInternalLink> GetIoDeviceLinks()
        {
            var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
            // Links missing a target id or target type are filtered out, so every yielded link has
            // a non-empty target id.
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
            return LocalSolutionGraph.GetIdentifiables<NetworkInterface>()
                .FirstOrDefault(i => i["AutomationMlCommunicationInterfaceId"] as string == networkInterfaceId);
        }

        private static void SetProfinetType(INetworkInterface networkInterface)
        {
            // An interface already typed Profinet is left alone, so the setter is only called on a
            // change, such as "Ethernet" becoming "Profinet".
            if (!string.IsNullOrEmpty(networkInterface.NetworkType) && networkInterface.NetworkType == "Profinet")
            {
               return;
            }
            networkInterface.NetworkType = "Profinet";
        }
    }
}
