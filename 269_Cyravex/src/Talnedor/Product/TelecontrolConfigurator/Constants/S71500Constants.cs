/*
 * Supplies the S7-1500 part-number data for the telecontrol configurator: protocols, the network
 * types per protocol, network components per network type and the telecontrol processor list. This
 * family adds IEC 60870-5-101, which is offered only the serial network type, and gives ST7 its
 * own network-type list that includes serial wireless communication. Neither public method takes a
 * protocol: GetNetworkComponents depends on the network type alone, and TelecontrolComponents
 * always yields the same single part number. The class is internal, so only code in the same
 * assembly reads these tables.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using System.Linq;

using static Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants.Constants;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants
{
    internal static class S71500Constants
    {

        /// <summary>
        /// Example: IP DSL returns the two DSL module numbers. NETWORK_TYPE_SERIAL, the only type
        /// offered for IEC 60870-5-101, is not a key, so it returns the empty sequence, as do
        /// Industrial Ethernet, WLAN and Other. There is no HasValue check, and a null
        /// networkType.Value makes TryGetValue throw ArgumentNullException.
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
        /// An iterator with one fixed item, the same number S7-300 lists for every protocol. Each
        /// call returns a new sequence.
        /// </summary>
        public static IEnumerable<string> TelecontrolComponents()
        {
            yield return "6GK7543-1MX00-0XE0";
        }

        /// <summary>
        /// IEC 60870-5-101 is offered here and on S7-300 but not on S7-1200 or ET 200SP.
        /// Telecontrol Basic is absent.
        /// </summary>
        public static readonly IEnumerable<string> Protocols = new List<string>
        {
            PROTOCOL_IXVONO3,
            PROTOCOL_IEC60870,
            PROTOCOL_IEC60870_5_101,
            PROTOCOL_ST7,
        };

        /// <summary>
        /// IEC 60870-5-101 gets only NetworkTypeSerial, and ST7 adds serial wireless through
        /// St7NetworkTypes.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> ProtocolToNetworkType
           = new Dictionary<string, IEnumerable<string>>()
           {
                { PROTOCOL_IXVONO3, NetworkTypes },
                { PROTOCOL_IEC60870, NetworkTypes },
                { PROTOCOL_IEC60870_5_101, NetworkTypeSerial },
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
        /// A single-item list, so IEC 60870-5-101 offers exactly one network type.
        /// </summary>
        private static IEnumerable<string> NetworkTypeSerial
        {
            get
            {
                yield return NETWORK_TYPE_SERIAL;
            }
        }

        /// <summary>
        /// The same order as the S7-1200 list with serial: serial wireless sits between WLAN and
        /// Other.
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

        private static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponents
            = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, IpWirelessNetworkComponents },
                { NETWORK_TYPE_IP_DSL, IpDslNetworkComponents },
                { NETWORK_TYPE_SHDSL, ShdslNetworkComponents },
                { NETWORK_TYPE_INDUSTRIAL_ETHERNET, Enumerable.Empty<string>() },
                { NETWORK_TYPE_WLAN, Enumerable.Empty<string>() },
                { NETWORK_TYPE_OTHER, Enumerable.Empty<string>() }
            };

        /// <summary>
        /// Differs from NetworkTypeToNetworkComponents only by the serial wireless entry. Both draw
        /// their component lists from Constants, and neither has a NETWORK_TYPE_SERIAL key.
        /// </summary>
        private static readonly Dictionary<string, IEnumerable<string>> St7NetworkTypeToNetworkComponents
            = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, IpWirelessNetworkComponents },
                { NETWORK_TYPE_IP_DSL, IpDslNetworkComponents },
                { NETWORK_TYPE_SHDSL, ShdslNetworkComponents },
                { NETWORK_TYPE_INDUSTRIAL_ETHERNET, Enumerable.Empty<string>() },
                { NETWORK_TYPE_WLAN, Enumerable.Empty<string>() },
                { NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION, SerialWirelessCommunicationNetworkComponents },
                { NETWORK_TYPE_OTHER, Enumerable.Empty<string>() }
            };

        /// <summary>
        /// IXVONO3, IEC 60870 and IEC 60870-5-101 share one dictionary instance. ST7 uses its own.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, IEnumerable<string>>> ProtocolToNetworkTypeToNetworkComponents
            = new Dictionary<string, Dictionary<string, IEnumerable<string>>>()
            {
                { PROTOCOL_IXVONO3, NetworkTypeToNetworkComponents },
                { PROTOCOL_IEC60870, NetworkTypeToNetworkComponents },
                 { PROTOCOL_IEC60870_5_101, NetworkTypeToNetworkComponents},
                { PROTOCOL_ST7, St7NetworkTypeToNetworkComponents }
            };

        /// <summary>
        /// Wireless, DSL, SHDSL and serial wireless use this class's own getters rather than the
        /// Constants lists used by the protocol tables above. The two lookup paths therefore read
        /// their lists from different places.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponent
            = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, NetworkComponentIpWireless },
                { NETWORK_TYPE_IP_DSL, NetworkComponentDsl },
                { NETWORK_TYPE_SHDSL, NetworkComponentShdsl },
                { NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION, NetworkComponentMobileSerialWireless}
            };
    }
}
