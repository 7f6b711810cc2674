/*
 * Supplies the S7-300 part-number data for the telecontrol configurator: protocols, network types
 * per protocol, network components per network type and communication processors per protocol. The
 * network-type layout follows the S7-1500 data, with IEC 60870-5-101 limited to the serial type
 * and ST7 given serial wireless communication, but here the processor list depends on the
 * protocol. GetNetworkComponents reads only the network type, and GetTelecontrolComponents reads
 * only the protocol. Both resolve through static data built once at type initialization.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;

using static Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants.Constants;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants
{
    internal static class S7300Constants
    {
        /// <summary>
        /// Example: serial wireless returns 6NH9720-3AA01-0XX0. NETWORK_TYPE_SERIAL, Industrial
        /// Ethernet, WLAN and Other are not keys, so they return the empty sequence. No HasValue
        /// check is made, and a null networkType.Value makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static IEnumerable<string> GetNetworkComponents(UserSelectionConfiguratorOptionalString networkType)
        {
            if (!NetworkTypeToNetworkComponent.TryGetValue(networkType.Value, out IEnumerable<string> networkComponents))
            {
                return [];
            }
            return networkComponents;
        }

        /// <summary>
        /// This is a deferred iterator. 6GK7543-1MX00-0XE0 is offered for every listed protocol,
        /// and IXVONO3 and ST7 add family-specific processors in front of it. Any other protocol
        /// yields nothing.
        /// </summary>
        public static IEnumerable<string> GetTelecontrolComponents(UserSelectionConfiguratorOptionalString protocol)
        {
            // Example: IXVONO3 yields 6NH7803-3BA00-0AA0, 6NH7803-4BA00-0AA0 and then
            // 6GK7543-1MX00-0XE0. ST7 yields four numbers, and the last is that same shared
            // processor.
            switch (protocol.Value)
            {
                case PROTOCOL_IXVONO3:
                    yield return "6NH7803-3BA00-0AA0";
                    yield return "6NH7803-4BA00-0AA0";
                    yield return "6GK7543-1MX00-0XE0";
                    break;
                // The two IEC variants share one case and yield only the shared processor.
                case PROTOCOL_IEC60870:
                case PROTOCOL_IEC60870_5_101:
                    yield return "6GK7543-1MX00-0XE0";
                    break;
                case PROTOCOL_ST7:
                    yield return "6NH7800-3BA00"; //ST7-Telecontrol-Baugruppe für SIMATIC
                    yield return "6NH7800-3CA00"; //ST7-Telecontrol-Baugruppe extern für SIMATIC
                    yield return "6NH7800-4BA00"; //ST7-Telecontrol-Baugruppe für SIMATIC zur Montage in Gehäuse
                    yield return "6GK7543-1MX00-0XE0"; //CP 343-1 Lean für 10/100 Mbit/s
                    break;
            }
        }

        public static readonly IEnumerable<string> Protocols = new List<string>
        {
            PROTOCOL_IXVONO3,
            PROTOCOL_IEC60870,
            PROTOCOL_IEC60870_5_101,
            PROTOCOL_ST7,
        };

        /// <summary>
        /// IEC 60870-5-101 stores a one-element array instead of an iterator property. It
        /// enumerates the same way, but the stored object is an array.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> ProtocolToNetworkType
           = new Dictionary<string, IEnumerable<string>>()
           {
                { PROTOCOL_IXVONO3, NetworkTypes },
                { PROTOCOL_IEC60870, NetworkTypes },
                { PROTOCOL_IEC60870_5_101, new string[] { NETWORK_TYPE_SERIAL } },
                { PROTOCOL_ST7, St7NetworkTypes }
           };

        private static IEnumerable<string> NetworkComponentDsl
        {
            get
            {
                // DSL-Modul Annex B
                yield return "6GK5812-1AA00-2AA2";
                // DSL-Modul Annex B SOS
                yield return "6GK5816-1AA00-2AA2";

            }
        }
        private static IEnumerable<string> NetworkComponentIpWireless
        {
            get
            {
                // S7-1200
                yield return "6GK5856-2EA00-3DA1";
                // CP 1243-7 LTE EU
                yield return "6GK5874-2AA00-2AA2";
                // CP1243-7 LTE US
                yield return "6GK5874-3AA00-2AA2";
                // CP1243-7 LTE EU
                yield return "6GK5876-3AA02-2BA2";
                // CP1243-7 LTE US
                yield return "6GK5876-4AA10-2BA2";
                // CP1243-7 LTE US atel
                yield return "6GK5876-4AA00-2BA2";
                yield return "6GK5876-4AA00-2DA2";
                yield return "6GK5876-3AA02-2EA2";
                //ET200SP
                yield return "6GK5853-2EA00-2DA1";
            }
        }
        /// <summary>
        /// Stored under NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION in NetworkTypeToNetworkComponent.
        /// </summary>
        private static IEnumerable<string> NetworkComponentMobileSerialWireless
        {
            get
            {
                // S7-1200
                yield return "6NH9720-3AA01-0XX0";
            }
        }
        private static IEnumerable<string> NetworkComponentShdsl
        {
            get
            {
                // S7-1200
                yield return "6GK5826-2AB00-2AB2";
            }
        }
        /// <summary>
        /// The six network types shared by IXVONO3 and IEC 60870.
        /// </summary>
        private static IEnumerable<string> NetworkTypes
        {
            get
            {
                yield return NETWORK_TYPE_IP_WIRELESS_COMMUNICATION;
                yield return NETWORK_TYPE_IP_DSL;
                yield return NETWORK_TYPE_SHDSL;
                yield return NETWORK_TYPE_INDUSTRIAL_ETHERNET;
                yield return NETWORK_TYPE_WLAN;
                yield return NETWORK_TYPE_OTHER;
            }
        }
        /// <summary>
        /// Matches the S7-1500 St7NetworkTypes in content and order: serial wireless sits between
        /// WLAN and Other.
        /// </summary>
        private static IEnumerable<string> St7NetworkTypes
        {
            get
            {
                yield return NETWORK_TYPE_IP_WIRELESS_COMMUNICATION;
                yield return NETWORK_TYPE_IP_DSL;
                yield return NETWORK_TYPE_SHDSL;
                yield return NETWORK_TYPE_INDUSTRIAL_ETHERNET;
                yield return NETWORK_TYPE_WLAN;
                yield return NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION;
                yield return NETWORK_TYPE_OTHER;
            }
        }
        /// <summary>
        /// Only IXVONO3 and ST7 are keys, and both use the shared table from Constants instead of one
        /// from this class. The IEC protocols are missing, so the indexer throws for them.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, IEnumerable<string>>> ProtocolToNetworkTypeToNetworkComponents
            = new Dictionary<string, Dictionary<string, IEnumerable<string>>>()
            {
                { PROTOCOL_IXVONO3, Constants.NetworkTypeToNetworkComponents },
                { PROTOCOL_ST7, Constants.NetworkTypeToNetworkComponents }
            };

        /// <summary>
        /// Uses this class's own getters, while ProtocolToNetworkTypeToNetworkComponents points at
        /// the Constants table. The two lookup paths therefore read their lists from different
        /// sources.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponent
            = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, NetworkComponentIpWireless },
                { NETWORK_TYPE_IP_DSL, NetworkComponentDsl },
                { NETWORK_TYPE_SHDSL, NetworkComponentShdsl },
                {NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION, NetworkComponentMobileSerialWireless }
            };
    }
}
