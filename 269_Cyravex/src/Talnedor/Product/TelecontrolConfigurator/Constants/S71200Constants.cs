/*
 * Supplies the S7-1200 part-number data for the telecontrol configurator: protocols, the network
 * types each protocol offers, network components per network type and communication processors per
 * protocol and network type. Unlike the ET 200SP data, ST7 gets an extra serial wireless network
 * type with a matching component entry. A single network-type table serves every protocol in
 * GetNetworkComponents. GetTelecontrolComponents reads both selections, so its result depends on
 * the network type as well as the protocol. Sequences are iterator properties that the static
 * dictionaries capture once and replay on each enumeration.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using System.Linq;

using static Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants.Constants;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants
{
    public static class S71200Constants
    {

        /// <summary>
        /// Network components do not depend on the protocol here. The protocol only gates the
        /// lookup, and the network type alone picks the entry in NetworkTypeToNetworkComponent.
        /// </summary>
        public static IEnumerable<string> GetNetworkComponents(UserSelectionConfiguratorOptionalString networkType, UserSelectionConfiguratorOptionalString protocol)
        {
            // An unset protocol returns empty before networkType.Value is read.
            if (!protocol.HasValue) { return Enumerable.Empty<string>(); }

            // Example: NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION returns 6NH9720-3AA01-0XX0.
            // Industrial Ethernet, WLAN and Other have no key and return the empty sequence. A
            // null Value makes TryGetValue throw ArgumentNullException.
            if (!NetworkTypeToNetworkComponent.TryGetValue(networkType.Value, out IEnumerable<string> networkComponents))
            {
                return [];
            }
            return networkComponents;
        }
        /// <summary>
        /// The switch is deferred until enumeration. The network type adds wireless-only processors
        /// for IXVONO3, IEC 60870 and Telecontrol Basic. A protocol that matches no case yields
        /// nothing.
        /// </summary>
        public static IEnumerable<string> GetTelecontrolComponents(UserSelectionConfiguratorOptionalString protocol, UserSelectionConfiguratorOptionalString networkType)
        {
            // protocol.Value is read on the first MoveNext. networkType.Value is read only in the
            // branches that test it, so an ST7 selection never reads the network type.
            switch (protocol.Value)
            {
                //St7Filter done in Business
                case PROTOCOL_IXVONO3:
                case PROTOCOL_IEC60870:
                    yield return "6GK7243-1BX30-0XE0";
                    yield return "6GK7243-8RX30-0XE0";
                    // Example: IEC 60870 with IP wireless yields 6GK7243-1BX30-0XE0,
                    // 6GK7243-8RX30-0XE0, 6GK7243-7KX30-0XE0 and 6GK7243-7SX30-0XE0, in that
                    // order. With DSL it stops after the first two.
                    if(networkType.Value == NETWORK_TYPE_IP_WIRELESS_COMMUNICATION)
                    {
                        yield return "6GK7243-7KX30-0XE0";
                        yield return "6GK7243-7SX30-0XE0";
                    }
                    break;
                case PROTOCOL_TELECONTROL_BASIC: //Choose defaults for readability
                    // The wireless processors come first, so Telecontrol Basic with IP wireless
                    // yields four numbers ending in 6GK7243-1BX30-0XE0. Any other network type
                    // yields that number alone.
                    if (networkType.Value == NETWORK_TYPE_IP_WIRELESS_COMMUNICATION)
                    {
                        // If IP with GPRS/LTE/5G is available, the CP can connect via telegram
                        yield return "6GK7242-7KX31-0XE0";
                        yield return "6GK7243-7KX30-0XE0";
                        yield return "6GK7243-7SX30-0XE0"; //EU spec.
                    }
                    yield return "6GK7243-1BX30-0XE0";
                    break;
                // ST7 yields only 6GK7243-8RX30-0XE0, whatever the network type.
                case PROTOCOL_ST7:
                    yield return "6GK7243-8RX30-0XE0";
                    break;
            }
        }

        /// <summary>
        /// The same four protocols as ET 200SP, and IEC 60870-5-101 is again absent.
        /// </summary>
        public static readonly IEnumerable<string> Protocols = new List<string>
        {
            PROTOCOL_IXVONO3,
            PROTOCOL_IEC60870,
            PROTOCOL_TELECONTROL_BASIC,
            PROTOCOL_ST7
        };

        /// <summary>
        /// ST7 is the only protocol whose list includes the serial wireless network type. The other
        /// three share NetworkTypes.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> ProtocolToNetworkType
           = new Dictionary<string, IEnumerable<string>>()
           {
                { PROTOCOL_IXVONO3, NetworkTypes },
                { PROTOCOL_IEC60870, NetworkTypes },
                { PROTOCOL_TELECONTROL_BASIC, NetworkTypes },
                { PROTOCOL_ST7, NetworkTypesWithSerial }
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
        /// Stored under NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION, a type that
        /// ProtocolToNetworkType offers for ST7 alone.
        /// </summary>
        private static IEnumerable<string> NetworkComponentSerialWireless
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
        /// Same as NetworkTypes, with NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION inserted between
        /// WLAN and Other. This fixes where it appears in the enumeration.
        /// </summary>
        private static IEnumerable<string> NetworkTypesWithSerial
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
        /// Draws its component lists from Constants, not from this class's properties. The three
        /// types without hardware map to empty sequences, so lookups for them succeed. Being
        /// private, it is read only through ProtocolToNetworkTypeToNetworkComponents.
        /// </summary>
        private static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponents
            = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, IpWirelessNetworkComponents },
                { NETWORK_TYPE_IP_DSL, IpDslNetworkComponents },
                { NETWORK_TYPE_SHDSL, ShdslNetworkComponents },
                { NETWORK_TYPE_INDUSTRIAL_ETHERNET, Enumerable.Empty<string>() },
                { NETWORK_TYPE_WLAN, Enumerable.Empty<string>() },
                { NETWORK_TYPE_OTHER, Enumerable.Empty<string>() },
                { NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION, SerialWirelessCommunicationNetworkComponents }
            };

        /// <summary>
        /// All four protocols share the one inner dictionary, so a change to it affects every
        /// protocol at once.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, IEnumerable<string>>> ProtocolToNetworkTypeToNetworkComponents
            = new Dictionary<string, Dictionary<string, IEnumerable<string>>>()
            {
                { PROTOCOL_IXVONO3, NetworkTypeToNetworkComponents },
                { PROTOCOL_IEC60870, NetworkTypeToNetworkComponents },
                { PROTOCOL_TELECONTROL_BASIC, NetworkTypeToNetworkComponents },
                { PROTOCOL_ST7, NetworkTypeToNetworkComponents }
            };

        /// <summary>
        /// Used by GetNetworkComponents for every protocol. Industrial Ethernet, WLAN and Other are
        /// not keys, so they produce the empty fallback there rather than a stored empty entry.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponent
            = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, NetworkComponentIpWireless },
                { NETWORK_TYPE_IP_DSL, NetworkComponentDsl },
                { NETWORK_TYPE_SHDSL, NetworkComponentShdsl },
                { NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION, NetworkComponentSerialWireless}
            };
    }
}
