using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants
{
    /// <summary>
    /// Shared constants for Telecontrol configurator
    /// </summary>
    internal static class TelecontrolConstants
    {
        /// <summary>
        /// Texts of the popup (Choose Antenna)
        /// </summary>
        public const string AntennaPopupName = "TelecontrolConfigurator.AntennaChooserPopup.Name";

        /// <summary>
        /// Waiting popup title
        /// </summary>
        public const string WaitingPopupTitle = "TelecontrolConfigurator.WaitingPopup.Title";

        /// <summary>
        /// Waiting popup text
        /// </summary>
        public const string WaitingPopupText = "TelecontrolConfigurator.WaitingPopup.Text";

        /// <summary>
        /// RTU additional information (may changed based on user selection)
        /// </summary>
        public const string RtuAdditionalInfo = "TelecontrolConfigurator.RtuWebBasedManagement";

        /// <summary>
        /// RTU additional information for external router (may changed based on user selection)
        /// </summary>
        public const string RtuAdditionalInfoExternalRouter = "TelecontrolConfigurator.RtuAdditionalInfoExternalRouter";

        /// <summary>
        /// Other network types compact RTU hint (may changed based on user selection)
        /// </summary>
        public const string OtherNetworkTypesCompactRtuHint = "TelecontrolConfigurator.OtherNetworkTypesHintCompactRtu";

        /// <summary>
        /// Serial additional information (displays if Protocol = St7 & NetworkType = Serial)
        /// </summary>
        public const string SerialAdditionalInfo = "TelecontrolConfigurator.NeedSupportForSerialHint";

        /// <summary>
        /// TiaPortal hint (displays on protocols = St7, Ixvono3, Iec870, Iec601)
        /// </summary>
        public const string TelecontrolConfiguratorNeedTiaPortalHint = "TelecontrolConfigurator.NeedTiaPortalHint";

        /// <summary>
        /// TiaPortal Basic hint (displays on protocols = TelecontrolBasic)
        /// </summary>
        public const string TelecontrolConfiguratorNeedTiaPortalServerBasicHint = "TelecontrolConfigurator.NeedTiaPortalServerBasicHint";

        /// <summary>
        /// Scalance X hint (displays on network type industrial Ethernet)
        /// </summary>
        public const string TelecontrolConfiguratorScalanceXHint = "TelecontrolConfigurator.ScalanceXHint";

        /// <summary>
        /// Other network types hint (displays on network type other Types)
        /// </summary>
        public const string TelecontrolConfiguratorOtherNetworkTypesHint = "TelecontrolConfigurator.OtherNetworkTypesHint";

        /// <summary>
        /// Scalance W hint (displays on network type wlan)
        /// </summary>
        public const string TelecontrolConfiguratorScalanceWHint = "TelecontrolConfigurator.ScalanceWHint";

        /// <summary>
        /// Rule indicator: Cpu is automatically created by Telecontrol Configurator, only one must exists
        /// </summary>
        public const string RulePropertyAutomaticallyCreatedCpu = "CpuAutomaticallyCreatedByTelecontrolAssistent";

        /// <summary>
        /// Controller to allowed protocols mapping
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> ControllerToProtocol = new Dictionary<string, IEnumerable<string>>
        {
            { "S7_1200", S71200Constants.Protocols },
            { "S7_300", S7300Constants.Protocols },
            { "S7_400", S7400Constants.Protocols },
            { "ET200_SP", Et200SpConstants.Protocols },
            { "CompactRtu3000C", CompactRtuConstants.Protocols },
            { "S7_1500", S71500Constants.Protocols }
        };

        /// <summary>
        /// Controller to Protocol to NetworkType to NetworkComponents mapping
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, Dictionary<string, IEnumerable<string>>>> ControllerToProtocolToNetworkTypeToNetworkComponents = new Dictionary<string, Dictionary<string, Dictionary<string, IEnumerable<string>>>>
        {
            { "S7_1200", S71200Constants.ProtocolToNetworkTypeToNetworkComponents },
            { "S7_1500", S71500Constants.ProtocolToNetworkTypeToNetworkComponents },
            { "S7_300", S7300Constants.ProtocolToNetworkTypeToNetworkComponents },
            { "S7_400", S7400Constants.ProtocolToNetworkTypeToNetworkComponents },
            { "ET200_SP", Et200SpConstants.ProtocolToNetworkTypeToNetworkComponents },
            { "CompactRtu3000C", CompactRtuConstants.RtuTypeToNetworkTypeToNetworkComponents }
        };

        /// <summary>
        /// Mapping Rtu type to a certain description
        /// </summary>
        public static readonly Dictionary<string, string> MappingRtuTypeDescription = new Dictionary<string, string>
        {
            { "6NH3112-5BB00-0XX0", RtuAdditionalInfo }
        };

        /// <summary>
        /// Mapping network type id to a certain description
        /// </summary>
        public static readonly Dictionary<string, string> MappingNetworkTypeDescription = new Dictionary<string, string>
        {
            { NetworkType.OtherNetworkTypes, TelecontrolConfiguratorOtherNetworkTypesHint },
            { NetworkType.IndustrialEthernet, TelecontrolConfiguratorScalanceXHint },
            { NetworkType.Wlan, TelecontrolConfiguratorScalanceWHint }
        };

        /// <summary>
        /// Mapping protocol id to a certain description
        /// </summary>
        public static readonly Dictionary<string, string> MappingProtocolDescription = new Dictionary<string, string>
        {
            { Protocol.St7, TelecontrolConfiguratorNeedTiaPortalHint },
            { Protocol.Ixvono3, TelecontrolConfiguratorNeedTiaPortalHint },
            { Protocol.Iec60870, TelecontrolConfiguratorNeedTiaPortalHint },
            { Protocol.Iec60870_5_101, TelecontrolConfiguratorNeedTiaPortalHint },
            { Protocol.TelecontrolBasic, TelecontrolConfiguratorNeedTiaPortalServerBasicHint }
        };

        #region NetworkType

        /// <summary>
        /// NetworkType
        /// </summary>
        public struct NetworkType
        {
            /// <summary>
            /// Every network type id is this prefix plus a name, for example
            /// "TelecontrolConfigurator.NetworkType.Wlan"; the ids are text keys and must stay
            /// unique.
            /// </summary>
            private const string Prefix = "TelecontrolConfigurator.NetworkType.";

            /// <summary>
            /// NetworkType.IPWirelessCommunication
            /// </summary>
            public const string IpWirelessCommunication = Prefix + "IpWirelessCommunication";

            /// <summary>
            /// NetworkType.IPDsl
            /// </summary>
            public const string IpDsl = Prefix + "IpDsl";

            /// <summary>
            /// NetworkType.Shdsl
            /// </summary>
            public const string Shdsl = Prefix + "Shdsl";

            /// <summary>
            /// NetworkType.IndustrialEthernet
            /// </summary>
            public const string IndustrialEthernet = Prefix + "IndustrialEthernet";

            /// <summary>
            /// NetworkType.Wlan
            /// </summary>
            public const string Wlan = Prefix + "Wlan";

            /// <summary>
            /// NetworkType.DedicatedLine
            /// </summary>
            public const string DedicatedLine = Prefix + "DedicatedLine";

            /// <summary>
            /// NetworkType.Wireless
            /// </summary>
            public const string Wireless = Prefix + "Wireless";

            /// <summary>
            /// NetworkType.TelephoneNetwork
            /// </summary>
            public const string TelephoneNetwork = Prefix + "TelephoneNetwork";

            /// <summary>
            /// NetworkType.SerialWirelessCommunication
            /// </summary>
            public const string SerialWirelessCommunication = Prefix + "SerialWirelessCommunication";

            /// <summary>
            /// NetworkType.OtherNetworkTypes
            /// </summary>
            public const string OtherNetworkTypes = Prefix + "OtherNetworkTypes";

            /// <summary>
            /// NetworkType.Serial
            /// </summary>
            public const string Serial = Prefix + "Serial";

            /// <summary>
            /// All network types
            /// </summary>
            public static IEnumerable<string> All
            {
                // Serial and SerialWirelessCommunication are not yielded here, so "all" covers
                // only the non-serial types.
                get
                {
                    yield return IpWirelessCommunication;
                    yield return IpDsl;
                    yield return Shdsl;
                    yield return IndustrialEthernet;
                    yield return Wlan;
                    yield return DedicatedLine;
                    yield return Wireless;
                    yield return TelephoneNetwork;
                    yield return OtherNetworkTypes;
                }
            }
        } // struct NetworkType

        #endregion // NetworkType

        #region Protocol

        /// <summary>
        /// Protocols
        /// </summary>
        public struct Protocol
        {
            /// <summary>
            /// Protocol ids share this prefix, giving keys such as
            /// "TelecontrolConfigurator.Protocol.Ixvono3"; the controller lists compare against these
            /// exact strings.
            /// </summary>
            private const string Prefix = "TelecontrolConfigurator.Protocol.";

            /// <summary>
            /// Protocol.Ixvono3
            /// </summary>
            public const string Ixvono3 = Prefix + "Ixvono3";

            /// <summary>
            /// Protocol.Iec60870
            /// </summary>
            public const string Iec60870 = Prefix + "Iec60870";

            /// <summary>
            /// Protocol.Mqtt
            /// </summary>
            public const string Mqtt = Prefix + "Mqtt";

            /// <summary>
            /// Protocol.Iec60870_5_101
            /// </summary>
            public const string Iec60870_5_101 = Prefix + "Iec60870_5_101";

            /// <summary>
            /// Protocol.TelecontrolBasic
            /// </summary>
            public const string TelecontrolBasic = Prefix + "TelecontrolBasic";
            
            /// <summary>
            /// Protocol.St7
            /// </summary>
            public const string St7 = Prefix + "St7";
        }
        #endregion // Protocol

        /// <summary>
        /// Telecontrol components without network component
        /// </summary>
        public static readonly string[] TelecontrolComponentsWithoutNetworkComponent =
        {
            "6GK7243-7KX30-0XE0",
            "6GK7243-7SX30-0XE0",
            "6GK7242-7KX31-0XE0"
        };
    } // class TelecontrolConstants
} // namespace
