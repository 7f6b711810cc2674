/*
 * Links PROFINET IO devices to their IO controllers after an AutomationML import. ConvertDevice
 * walks each internal link whose target type is an IO system. It finds the controller-side network
 * interface by its stored IO system id and the device-side interface by its stored communication
 * interface id. Both interfaces are set to the Profinet type, and the owning device is marked as
 * an IO device and given its controller. A link is skipped as soon as any lookup fails, and the
 * communication interface ids are stripped from the graph only after all links are processed.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Networks
{
    internal class ProfinetImportConverter : ImportConverterBase
    {
        public ProfinetImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IAccessoryTypeService accessoryTypeService, IAutomationProject automationProject) : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
        {
        }

        /// <summary>
        /// Removes the temporary id from every identifiable in the local graph; after this runs,
        /// GetIoDeviceNetworkInterface can no longer find any match.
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
            foreach (var ioDeviceLink in GetIoDeviceLinks())
            {
                var ioControllerNetworkInterface = GetIoControllerNetworkInterface(ioDeviceLink);
                if (null == ioControllerNetworkInterface)
                {
                    continue;
                }

                // Ethernet interfaces pass this check and are then relabelled as Profinet by
                // SetProfinetType; any other network type skips the link.
                if (ioControllerNetworkInterface.NetworkType is not "Ethernet" and not "Profinet")
                {
                    continue;
                }

                // The controller interface is relabelled before its parent device is checked, so
                // it stays Profinet even if the link is skipped afterwards.
                SetProfinetType(ioControllerNetworkInterface);
                var ioController = LocalSolutionGraph.GetParent<Device>(ioControllerNetworkInterface);
                if (null == ioController)
                {
                    continue;
                }

                var ioDeviceNetworkInterface = GetIoDeviceNetworkInterface(ioDeviceLink);
                if (null == ioDeviceNetworkInterface)
                {
                    continue;
                }

                SetProfinetType(ioDeviceNetworkInterface);
                var ioDevice = LocalSolutionGraph.GetParent<Device>(ioDeviceNetworkInterface);
                if (null == ioDevice)
                {
                    continue;
                }

                IoControllerHelper.SetIoDevice(LocalSolutionGraph, ProductService, ioDevice, true);
                IoControllerHelper.SetIoController(LocalSolutionGraph, ProductService, ioDevice, ioController);
            }

            // Runs after the loop because every iteration's device-side lookup depends on the ids
            // removed here.
            ClearCommunicationInterfaceGuids();
        }

        private NetworkInterface? GetIoControllerNetworkInterface(IInternalLink ioDeviceLink)
        {
            var ioSystemId = ioDeviceLink.TargetId;
            if (string.IsNullOrEmpty(ioSystemId))
            {
                return null;
            }

            // Returns the first interface whose stored IO system id equals the link's target id;
            // later duplicates are ignored, and no match yields null.
            return LocalSolutionGraph.GetIdentifiables<NetworkInterface>().
                FirstOrDefault(i => i["AutomationMlIoSystemId"] as string == ioSystemId);
        }

        private IEnumerable<IInternalLink> GetIoDeviceLinks()
        {
            var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
            // Only links whose target type equals the factory's IO system link type count; links
            // with an empty target id or type are excluded before the comparison.
            return AutomationProjectInternalLinks.Where(link => !string.IsNullOrEmpty(link.TargetId) && !string.IsNullOrEmpty(link.TargetType)
                && link.TargetType == internalLinkTypes.IoSystem);
        }

        private NetworkInterface? GetIoDeviceNetworkInterface(IInternalLink ioDeviceLink)
        {
            var networkInterfaceId = ioDeviceLink.SourceId;
            if (string.IsNullOrEmpty(networkInterfaceId))
            {
                return null;
            }

            // Matches the link's source id against the id that ClearCommunicationInterfaceGuids
            // later removes; the first match wins, and no match yields null.
            return LocalSolutionGraph.GetIdentifiables<NetworkInterface>().
                FirstOrDefault(i => i["AutomationMlCommunicationInterfaceId"] as string == networkInterfaceId);
        }

        private static void SetProfinetType(INetworkInterface networkInterface)
        {
            // Either way the interface ends up typed as Profinet; an existing Profinet value is
            // left unwritten.
            if (!string.IsNullOrEmpty(networkInterface.NetworkType) && networkInterface.NetworkType == "Profinet")
            {
                return;
            }

            networkInterface.NetworkType = "Profinet";
        }
    }
}
