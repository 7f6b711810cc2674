/*
 * Collects string keywords and small fixed lists for hardware configuration handling in one
 * struct, with some constants grouped in nested structs, plus one check on devices. The list
 * properties are iterators, so every enumeration yields the values afresh, and
 * DeviceTypesHaveGsdFile builds new objects each time. IsSupportedDeviceType is the only logic. It
 * rejects first by device type id, then by plugged modules of article group "Cpu", then by device
 * family name. It asks the solution graph and the product service only when the earlier steps did
 * not decide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.HwConfig
{
    public struct HwConfigConstants
    {
        public const string AutoCreated = "AUTOCREATED";

        public struct Modules
        {
            public const string InterfaceModule = "DIM ";
        }
        public const string Begin = "BEGIN";

        public const string ConnectionCable = "ConnectionCable";
        public const string ConnectionTechnology = "ConnectionTechnology";
        public const string Controller = "CONTROLLER";

        public struct ConfigurationControlString
        {
            public const string Et200Sp = "configuration control";
            public const string Et200S = "Option_Handling";
        }

        public const string DpAddress = "DPADDRESS";
        public const string DpSubsystem = "DPSUBSYSTEM";
        public const string EnableConfigurationControl = "enable configuration control";
        public struct GsdDeviceTypeConstants
        {
            public const string GsdDeviceTypeEt200Sp = "ET200SP";
            public const string GsdDeviceTypeEt200Mp = "ET200MP";
        }
        /// <summary>
        /// Yields Et200Sp and then Et200S from ConfigurationControlString.
        /// </summary>
        public static IEnumerable<string> GetAllConfiguaritionControlStrings
        {
            get
            {
                yield return ConfigurationControlString.Et200Sp;
                yield return ConfigurationControlString.Et200S;
            }
        }

        public const string Gsd = "GSDML-";
        public const string IMKopfmodul = "IM-Kopfmodul";
        /// <summary>
        /// All three arguments must be non-null even when the type id alone decides, because the
        /// null checks run first. A device that passes both early checks is supported unless its
        /// family name is one of the seven excluded names.
        /// </summary>
        public static bool IsSupportedDeviceType(Device device, IProductService productService, ISolutionGraph graph)
        {
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            ArgumentNullException.ThrowIfNull(productService, nameof(productService));
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            switch (device.DeviceTypeId)
            {
                case "S7_1200":
                case "S7_1500":
                case "LOGO8":
                    return false;
            }

            // Any stops at the first match, so one plugged module of article group "Cpu" in a rack
            // is enough to reject this type.
            if (device.DeviceTypeId == "ET200_SP"
                && SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", graph, productService).Any())
            {
                return false;
            }

            // The family is looked up by type id. A family name outside the list below counts as
            // supported.
            var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);

            return deviceFamily.Name != "IndustrialCommunication"
                   && deviceFamily.Name != "Software"
                   && deviceFamily.Name != "PowerSupplies"
                   && deviceFamily.Name != "Panel"
                   && deviceFamily.Name != "IndustrialControls"
                   && deviceFamily.Name != "DriveTechnology"
                   && deviceFamily.Name != "Ipc";
        }

        public const string IoAddress = "IOADDRESS";

        public const string IoSubsystem = "IOSUBSYSTEM";

        public const string LocalInAddresses = "LOCAL_IN_ADDRESSES";

        public const string Mlfb = "MLFB";

        public const string Name = "Name";

        /// <summary>
        /// Unlike the entries in S7300Racks, this value contains a space and '?' characters, so
        /// plain string equality with them never holds.
        /// </summary>
        public const string S7300HwConfigRack = "6ES7 390-1???0-0AA0";

        public const string MemoryCard = "MemoryCard";

        public const string Master = "MASTER";

        public const string Profibus = "PROFIBUS";

        public const string Redundant = "REDUNDANT";

        public const string SubNet = "SUBNET";

        public const string SubNetMask = "SUBNETMASK";

        public const string Leistungsstatus = "Leistungsstatus";

        /// <summary>
        /// Each enumeration creates two new DeviceType instances with new DeviceFamily objects, so
        /// matching against them relies on how those types define equality.
        /// </summary>
        public static IEnumerable<DeviceType> DeviceTypesHaveGsdFile
        {
            get
            {
                yield return new DeviceType("ET200_SP", new DeviceFamily("IoSystems"));
                yield return new DeviceType("ET200_MP", new DeviceFamily("IoSystems"));
            }
        }

        /// <summary>
        /// End is declared further down, which does not matter for const fields.
        /// </summary>
        public static IEnumerable<string> IgnoredWords
        {
            get
            {
                yield return AutoCreated;
                yield return Begin;
                yield return End;
            }
        }

        public const string ScrewContacts = "ScrewContacts";
        public const string SpringContacts = "SpringContacts";
        public const string FastConnect = "FastConnect";

        public const string Rack = "RACK";

        public const string End = "END";

        public const string IpAddress = "IPADDRESS";

        public static IEnumerable<string> S7300Racks
        {
            get
            {
                yield return "6ES7390-1AB60-0AA0";
                yield return "6ES7390-1AE80-0AA0";
                yield return "6ES7390-1AF30-0AA0";
                yield return "6ES7390-1AJ30-0AA0";
                yield return "6ES7390-1BC00-0AA0";
            }
        }

        public const string Parameter = "PARAMETER";

        public const string Slot = "SLOT";

        public const string SubSlot = "SUBSLOT";
    }
}
