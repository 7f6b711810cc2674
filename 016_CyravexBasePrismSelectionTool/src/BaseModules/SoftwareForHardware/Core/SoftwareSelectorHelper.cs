/*
 * Defines the fixed catalogs of software types offered per selector (engineering, automation,
 * runtime, field PG, remote connect) and decides whether a hardware device needs or supports a
 * given software type. It also looks up which solution-graph connections link a device to a
 * software device. A selector string first picks the catalog through GetSoftwareDeviceTypes; each
 * entry is then checked against a device through CheckDeviceRequireSoftware. Existing links are
 * found with GetConnections, whose connection type comes from GetConnectionType. Unknown selectors
 * or software types raise SoftwareForHardwareException rather than returning a default.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Models;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Business.SelectionTool.Specific.SoftwareConnections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Core
{

    /// <summary>
    /// One catalog entry: the software type id, a flag read as "may be created", and an optional
    /// article number. For SiplusRic entries that article number holds the product id.
    /// </summary>
    public readonly struct SoftwareInfo(string software, bool canBeCreate, string? mlfb = null)
    {
        public bool CanBeCreate { get; } = canBeCreate;
        public string Software { get; } = software;
        public string? Mlfb { get; } = mlfb;
    }

    public static class SoftwareSelectorStructs
    {
        /// <summary>
        /// Each constant's value equals its own name, so the nameof(...) case labels below match
        /// the same strings callers pass.
        /// </summary>
        public struct SoftwareSelectors
        {
            public const string EngineeringSoftware = "EngineeringSoftware";
            public const string AutomationSoftware = "AutomationSoftware";
            public const string RuntimeSoftware = "RuntimeSoftware";
            public const string GeneralConnections = "GeneralConnections";
            public const string FieldPg = "FieldPg";
            public const string BraridexRemoteConnect = "BraridexRemoteConnect";
        }
        /// <summary>
        /// Iterator properties: every enumeration yields fresh SoftwareInfo values, in the listed
        /// order. The STEP7 and WinCC ids here also appear in EngineeringSoftware, so they are
        /// handled by two checks, one per selector.
        /// </summary>
        internal static IEnumerable<SoftwareInfo> AutomationSoftware
        {
            get
            {
                yield return new SoftwareInfo("S7_1500_Software_Controller", true);
                yield return new SoftwareInfo("WinCCV20", true);
                yield return new SoftwareInfo("WinCCV19", false);
                yield return new SoftwareInfo("WinCCV18", false);
                yield return new SoftwareInfo("WinCCV13", false);
                yield return new SoftwareInfo("WinCCUnifiedV20", true);
                yield return new SoftwareInfo("WinCCUnifiedV19", false);
                yield return new SoftwareInfo("WinCCUnifiedV18", false);
                yield return new SoftwareInfo("STEP7V20", true);
                yield return new SoftwareInfo("STEP7V19", false);
                yield return new SoftwareInfo("STEP7V18", false);
                yield return new SoftwareInfo("STEP7V13", false);
            }
        }

        internal static IEnumerable<SoftwareInfo> RuntimeSoftware
        {
            get
            {
                yield return new SoftwareInfo("SimaticNetSoftware", true);
            }
        }

        /// <summary>
        /// STEP7V5 and the three OpenDevelopmentKit ids appear only in this list, not in
        /// AutomationSoftware.
        /// </summary>
        internal static IEnumerable<SoftwareInfo> EngineeringSoftware
        {
            get
            {
                yield return new SoftwareInfo("STEP7V20", true);
                yield return new SoftwareInfo("STEP7V19", false);
                yield return new SoftwareInfo("STEP7V18", false);
                yield return new SoftwareInfo("STEP7V13", false);
                yield return new SoftwareInfo("STEP7V5", true);
                yield return new SoftwareInfo("WinCCV20", true);
                yield return new SoftwareInfo("WinCCV19", false);
                yield return new SoftwareInfo("WinCCV18", false);
                yield return new SoftwareInfo("WinCCV13", false);
                yield return new SoftwareInfo("WinCCUnifiedV20", true);
                yield return new SoftwareInfo("WinCCUnifiedV19", false);
                yield return new SoftwareInfo("WinCCUnifiedV18", false);
                yield return new SoftwareInfo("OpenDevelopmentKit", true);
                yield return new SoftwareInfo("OpenDevelopmentKitTarget", true);
                yield return new SoftwareInfo("OpenDevelopmentKitTargetBundle", true);
            }
        }

        internal static IEnumerable<SoftwareInfo> FieldPg
        {
            get
            {
                yield return new SoftwareInfo("FieldPgM5", true);
                yield return new SoftwareInfo("FieldPgM4", false);
            }
        }

        /// <summary>
        /// The two entries share the same software id and differ only by article number, so code
        /// keyed on Software alone sees them as one type.
        /// </summary>
        internal static IEnumerable<SoftwareInfo> BraridexRemoteConnect
        {
            get
            {
                yield return new SoftwareInfo("BraridexRemoteConnect", true, "6GK1720-1AH01-0BV0");
                yield return new SoftwareInfo("BraridexRemoteConnect", true, "6GK1721-1XG03-0AK0");
            }
        }
    }

    public static class SoftwareSelectorHelper
    {
        /// <summary>
        /// True as soon as at least one connection of the selector's connection type links the two
        /// devices, in either direction.
        /// </summary>
        public static bool AreConnected(Device device, Device softwareDevice, string softwareSelectorType, ISolutionGraph solutionGraph)
        {
            return GetConnections(device, softwareDevice, softwareSelectorType, solutionGraph).Any();
        }

        private static bool CheckDeviceRequireAutomationSoftware(string softwareDeviceType, Device device, IProductService productService)
        {
            // Devices that are not configurable IPC types are rejected before the switch, so an
            // unknown software id does not throw for them.
            if (!productService.IsConfigurableIpcDeviceType(device.DeviceTypeId))
            {
                return false;
            }

            switch (softwareDeviceType)
            {
                case "WinCCV20":
                case "STEP7V20":
                case "WinCCV19":
                case "STEP7V19":
                case "WinCCV18":
                case "STEP7V18":
                case "WinCCV13":
                case "STEP7V13":
                    return true;
                case "WinCCUnifiedV18":
                case "WinCCUnifiedV19":
                case "WinCCUnifiedV20":
                    // Unlike the classic WinCC and STEP7 ids, which accept any configurable IPC,
                    // Unified needs the IPC type to appear in its own mapping.
                    return WinCcUnifiedIpcMapping.IsMapped(device.DeviceTypeId);
                case "S7_1500_Software_Controller":
                    // Flattens the fitting IPCs of every software-controller mapping and matches
                    // by DeviceTypeId.
                    return SoftwareControllerIpcMapper.Mappings.SelectMany(m => m.FittingIpcs).Any(i => i.DeviceTypeId == device.DeviceTypeId);
                // The only ids accepted without throwing are the twelve AutomationSoftware catalog
                // ids.
                default:
                    throw new SoftwareForHardwareException("unknown deviceType");
            }
        }

        private static bool CheckDeviceRequireFieldPg(string softwareDeviceType, Device device)
        {
            // Any software id other than the two field PG ids throws; for those two, the result
            // depends only on the device's type id.
            return softwareDeviceType == "FieldPgM5" || softwareDeviceType == "FieldPgM4" ? device.DeviceTypeId == "WinCCV18" : throw new SoftwareForHardwareException("unknown deviceType");
        }

        /// <summary>
        /// Takes the whole SoftwareInfo rather than just its id, because the SiplusRic branch also
        /// needs the product id it carries.
        /// </summary>
        private static bool CheckDeviceRequireEngineeringSoftware(SoftwareInfo softwareDeviceType, Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            switch (softwareDeviceType.Software)
            {
                case "STEP7V20":
                case "STEP7V19":
                case "STEP7V18":
                case "STEP7V13":
                case "STEP7V5":
                    return SoftwareForHardwareHelper.CheckDeviceRequireStep7(device, softwareDeviceType.Software);
                case "WinCCV20":
                case "WinCCV19":
                case "WinCCV18":
                case "WinCCV13":
                    return SoftwareForHardwareHelper.CheckDeviceRequireWinCc(device);
                case "WinCCUnifiedV18":
                case "WinCCUnifiedV19":
                case "WinCCUnifiedV20":
                    return WinCcUnifiedPanelMapping.IsMapped(device.DeviceTypeId);
                case "OpenDevelopmentKit":
                case "OpenDevelopmentKitTarget":
                case "OpenDevelopmentKitTargetBundle":
                    return SoftwareForHardwareHelper.CheckDeviceRequireOdkSoftware(device, solutionGraph, productService);
                // SiplusRic entries are not in the static engineering list; they come from
                // GetSiplusRicSoftwareDeviceTypes, which GetSoftwareDeviceTypes appends for this
                // selector.
                case "SiplusRic":
                    return SoftwareForHardwareHelper.CheckSiplusRic(device, softwareDeviceType, productService);
                default:
                    throw new SoftwareForHardwareException("unknown deviceType");
            }
        }

        /// <summary>
        /// Any software id other than SimaticNetSoftware gives false here instead of throwing,
        /// unlike the sibling checks.
        /// </summary>
        private static bool CheckDeviceRequireRuntimeSoftware(string softwareDeviceType, Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            return softwareDeviceType == "SimaticNetSoftware" && SoftwareForHardwareHelper.CheckDeviceRequireRuntimeSoftware(device, solutionGraph, productService);
        }

        /// <summary>
        /// Entry point that routes by selector to the matching check. GeneralConnections is
        /// declared as a selector but is not handled, so passing it throws.
        /// </summary>
        public static bool CheckDeviceRequireSoftware(string softwareSelector, SoftwareInfo softwareDeviceType, Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            switch (softwareSelector)
            {
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.EngineeringSoftware):
                    return CheckDeviceRequireEngineeringSoftware(softwareDeviceType, device, solutionGraph, productService);
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.AutomationSoftware):
                    return CheckDeviceRequireAutomationSoftware(softwareDeviceType.Software, device, productService);
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.RuntimeSoftware):
                    return CheckDeviceRequireRuntimeSoftware(softwareDeviceType.Software, device, solutionGraph, productService);
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.FieldPg):
                    return CheckDeviceRequireFieldPg(softwareDeviceType.Software, device);
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.BraridexRemoteConnect):
                    return CheckDeviceSupportBraridexRemoteConnect(softwareDeviceType.Software, device);
                default:
                    throw new SoftwareForHardwareException("unknown softwareSelector");
            }
        }

        /// <summary>
        /// Throws for any software id other than BraridexRemoteConnect, before checking the device.
        /// </summary>
        private static bool CheckDeviceSupportBraridexRemoteConnect(string softwareDeviceType, Device? device)
        {
            if (softwareDeviceType != "BraridexRemoteConnect")
            {
                throw new SoftwareForHardwareException("unknown deviceType");
            }

            // A null device is treated as unsupported.
            if (null == device)
            {
                return false;
            }

            if (device.DeviceTypeId == "RemoteNetworksDevice")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects links between device and softwareDevice that have the selector's connection
        /// type. Incoming links count only when their source is softwareDevice, and outgoing links
        /// only when their target is softwareDevice. For example, AutomationSoftware with a
        /// software device of type S7_1500_Software_Controller searches for "SoftwareControllerIpc"
        /// links.
        /// </summary>
        public static IEnumerable<Connection> GetConnections(Device device, Device softwareDevice, string softwareSelectorType, ISolutionGraph solutionGraph)
        {
            // Throws for an unknown selector, before the graph is queried.
            string connectionType = GetConnectionType(softwareSelectorType, softwareDevice.DeviceTypeId);

            IEnumerable<Connection> directConnectionsFromIncoming = solutionGraph.GetDirectIncomingConnections(device, conn => conn.ConnectionType == connectionType);
            directConnectionsFromIncoming = directConnectionsFromIncoming.Where(conn => conn.Source as Device == softwareDevice);

            IEnumerable<Connection> directConnectionsFromOutgoing = solutionGraph.GetDirectOutgoingConnections(device, conn => conn.ConnectionType == connectionType);
            directConnectionsFromOutgoing = directConnectionsFromOutgoing.Where(conn => conn.Target as Device == softwareDevice);

            // Copying into a list runs both filtered queries once here, so callers do not re-query
            // the graph each time they enumerate the result.
            List<Connection> res = [];
            res.AddRange(directConnectionsFromIncoming);
            res.AddRange(directConnectionsFromOutgoing);

            return res;
        }

        /// <summary>
        /// Maps a selector to the connection type stored in the graph. FieldPg shares
        /// "AutomationSoftware" with the automation selector, so links of both selectors are
        /// indistinguishable by type.
        /// </summary>
        public static string GetConnectionType(string softwareSelector, string softwareDeviceType)
        {
            switch (softwareSelector)
            {
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.EngineeringSoftware):
                    return "EngineeringSoftware";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.AutomationSoftware):
                    // Only the automation selector depends on the software type:
                    // S7_1500_Software_Controller gives "SoftwareControllerIpc", every other type
                    // gives "AutomationSoftware".
                    return softwareDeviceType == "S7_1500_Software_Controller" ? "SoftwareControllerIpc" :
                        "AutomationSoftware";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.RuntimeSoftware):
                    return "SimaticNetSoftwareIpc";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.FieldPg):
                    return "AutomationSoftware";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.BraridexRemoteConnect):
                    return "BraridexRemoteConnect";
                default:
                    throw new SoftwareForHardwareException("unknown softwareSelector");
            }
        }

        /// <summary>
        /// Only the engineering, automation and runtime selectors have popup text ids; FieldPg and
        /// BraridexRemoteConnect throw here and in GetExistingSoftwareTextId and GetTitleTextId.
        /// </summary>
        public static string GetCreateSoftwareTextId(string softwareSelector)
        {
            switch (softwareSelector)
            {
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.EngineeringSoftware):
                    return "SoftwareForHardware.Popup.Software";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.AutomationSoftware):
                    return "AutomationSoftware.Popup.Software";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.RuntimeSoftware):
                    return "RuntimeSoftware.Popup.Software";
                default:
                    throw new SoftwareForHardwareException("unknown softwareSelector");
            }
        }

        public static string GetExistingSoftwareTextId(string softwareSelector)
        {
            switch (softwareSelector)
            {
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.EngineeringSoftware):
                    return "SoftwareForHardware.Popup.ExistingSoftware";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.AutomationSoftware):
                    return "AutomationSoftware.Popup.ExistingSoftware";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.RuntimeSoftware):
                    return "RuntimeSoftware.Popup.ExistingSoftware";
                default:
                    throw new SoftwareForHardwareException("unknown softwareSelector");
            }
        }

        /// <summary>
        /// Starting from the software device, lists the devices at the far end of its links of the
        /// selector's type in both directions, leaving out thisDevice. A device linked twice
        /// appears twice.
        /// </summary>
        public static IEnumerable<Device> GetOtherConnectedDevices(Device softwareDevice, Device thisDevice, string softwareSelectorType, ISolutionGraph solutionGraph)
        {
            string connectionType = GetConnectionType(softwareSelectorType, softwareDevice.DeviceTypeId);
            List<Device> res = [];

            var connectedDevices = solutionGraph.GetDirectOutgoingConnections(softwareDevice, conn => conn.ConnectionType == connectionType).Where(conn => conn.Target as Device != thisDevice);
            // An endpoint that is not a Device passes the filter above and is added as null.
            res.AddRange(connectedDevices.Select(connection => connection.Target as Device)!);

            connectedDevices = solutionGraph.GetDirectIncomingConnections(softwareDevice, conn => conn.ConnectionType == connectionType).Where(conn => conn.Source as Device != thisDevice);
            res.AddRange(connectedDevices.Select(connection => connection.Source as Device)!);

            return res;
        }

        /// <summary>
        /// Lazy: the product service is queried only when the result is enumerated, and again on
        /// every enumeration. It yields one SiplusRic entry, carrying the product id, for each
        /// SiplusRic article that has an AssociatedDeviceType value.
        /// </summary>
        private static IEnumerable<SoftwareInfo> GetSiplusRicSoftwareDeviceTypes(IProductService productService)
        {
            var productIdsForDeviceType = productService.GetArticlesForDeviceType("SiplusRic", false, EditionsFilterMode.Use);
            foreach (var productId in productIdsForDeviceType)
            {
                var mappedDeviceTypes = productService.GetArticlePropertyValue(productId, "AssociatedDeviceType");
                // Articles without an AssociatedDeviceType value are skipped.
                if (!mappedDeviceTypes.IsNull)
                {
                    yield return new SoftwareInfo("SiplusRic", true, productId);
                }
            }
        }

        /// <summary>
        /// Returns the catalog for a selector. The engineering catalog is the static list followed
        /// by the SiplusRic entries found at enumeration time.
        /// </summary>
        public static IEnumerable<SoftwareInfo> GetSoftwareDeviceTypes(string softwareSelector, IProductService productService)
        {
            switch (softwareSelector)
            {
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.EngineeringSoftware):
                    var siplusRicSoftwareDeviceTypes = GetSiplusRicSoftwareDeviceTypes(productService);
                    return SoftwareSelectorStructs.EngineeringSoftware.Concat(siplusRicSoftwareDeviceTypes);
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.AutomationSoftware):
                    return SoftwareSelectorStructs.AutomationSoftware;
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.RuntimeSoftware):
                    return SoftwareSelectorStructs.RuntimeSoftware;
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.FieldPg):
                    return SoftwareSelectorStructs.FieldPg;
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.BraridexRemoteConnect):
                    return SoftwareSelectorStructs.BraridexRemoteConnect;
                default:
                    throw new SoftwareForHardwareException("unknown softwareSelector");
            }
        }

        /// <summary>
        /// Only the V18 STEP7 and WinCC ids, OpenDevelopmentKit and the software controller have
        /// text ids; every other catalog id, such as STEP7V20, throws. The same set applies in
        /// GetTextIdForSoftwareType.
        /// </summary>
        public static string GetTextIdForSoftwareDevice(string deviceType)
        {
            return deviceType switch
            {
                "STEP7V18" => "SoftwareForHardware.Popup.AvailableStep7Devices",
                "WinCCV18" => "SoftwareForHardware.Popup.AvailableWinCcDevices",
                "OpenDevelopmentKit" => "SoftwareForHardware.Popup.AvailableOdkDevices",
                "S7_1500_Software_Controller" => "SoftwareForHardware.Popup.AvailableSoftwareController",
                _ => throw new SoftwareForHardwareException("unknown deviceType")
            };
        }

        public static string GetTextIdForSoftwareType(string deviceType)
        {
            return deviceType switch
            {
                "STEP7V18" => "SoftwareForHardware.Popup.Step7",
                "WinCCV18" => "SoftwareForHardware.Popup.WinCC",
                "OpenDevelopmentKit" => "SoftwareForHardware.Popup.Odk",
                "S7_1500_Software_Controller" => "SoftwareForHardware.Popup.SoftwareController",
                _ => throw new SoftwareForHardwareException("unknown deviceType")
            };
        }

        public static string GetTitleTextId(string softwareSelector)
        {
            switch (softwareSelector)
            {
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.EngineeringSoftware):
                    return "SoftwareForHardware.Popup.Title";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.AutomationSoftware):
                    return "AutomationSoftware.Popup.Title";
                case nameof(SoftwareSelectorStructs.SoftwareSelectors.RuntimeSoftware):
                    return "RuntimeSoftware.Popup.Title";
                default:
                    throw new SoftwareForHardwareException("unknown softwareSelector");
            }
        }
    }

}
