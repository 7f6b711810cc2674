/*
 * Classifies devices as software or not, and maps each supported connection type to a connection
 * mode based on that test. IsSoftware is the shared test: the mode lookup applies it to one
 * device, and GetSoftwareDevice applies it to both ends of a pair to pick the software side. The
 * public list holds the four types the mode switch accepts.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using JetBrains.Annotations;

namespace Cyravex.Business.SelectionTool.Specific.SoftwareConnections
{
    public static class SoftwareConnectionsHelper
    {
        public static readonly IReadOnlyList<string> SoftwareConnectionTypes = new List<string>
        {
            "AutomationSoftware",
            "EngineeringSoftware",
            "SimaticNetSoftwareIpc",
            "BraridexRemoteConnect"
        };

        public static SoftwareConnectionMode GetConnectionMode(IProductService productService, Device device, string connectionType)
        {
            var isSoftware = IsSoftware(productService, device);
            // For a software device, the first type gives Single and the two middle types give
            // Multiple. For any other device, they give OneForType and Single. The last type is
            // Single either way, and any other string throws.
            switch (connectionType)
            {
                case "AutomationSoftware":
                    return isSoftware
                        ? SoftwareConnectionMode.Single
                        : SoftwareConnectionMode.OneForType;
                case "EngineeringSoftware":
                case "SimaticNetSoftwareIpc":
                    return isSoftware 
                        ? SoftwareConnectionMode.Multiple
                        : SoftwareConnectionMode.Single;
                case "BraridexRemoteConnect":
                    return SoftwareConnectionMode.Single;
                default:
                    throw new ArgumentOutOfRangeException(nameof(connectionType));
            }
        }

        [NotNull]
        public static Device GetSoftwareDevice(IProductService productService, [NotNull] Device device1, [NotNull] Device device2)
        {
            var isSoftware1 = IsSoftware(productService, device1);
            var isSoftware2 = IsSoftware(productService, device2);

            // Exactly one device of the pair must be software. Two software devices or two
            // non-software devices both throw, so the result is never ambiguous.
            if(isSoftware1 && isSoftware2 || (!isSoftware1 && !isSoftware2))
                throw new Exception("SoftwareDevice not found");

            return isSoftware1
                ? device1
                : device2;
        }

        public static bool IsSoftware(IProductService productService, Device device)
        {
            if (device.DeviceTypeId == "SimaticNetSoftware" || device.DeviceTypeId == "BraridexRemoteConnect")
            {
                return true;
            }
            // Two device type ids count as software outright. Any other id counts only when its
            // family is named Software, and a missing family yields null here and so gives false.
            return productService.GetDeviceFamily(device.DeviceTypeId)?.Name == "Software";
        }
    }
}
