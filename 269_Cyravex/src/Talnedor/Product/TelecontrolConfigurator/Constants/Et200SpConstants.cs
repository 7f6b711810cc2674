/*
 * Supplies the fixed part-number lists that the telecontrol configurator offers for the ET 200SP
 * family: protocols, bus adapters, the network types per protocol, the network components per
 * network type and the telecontrol processors per protocol. Most lists are iterator properties.
 * Each static dictionary captures one such iterator when the type is initialized, so an entry
 * holds a lazy sequence that restarts on every enumeration. GetNetworkComponents picks between a
 * general table and an ST7-specific network-type table, while GetTelecontrolComponents switches on
 * the protocol alone. Both selections arrive as UserSelectionConfiguratorOptionalString values and
 * are compared by their Value strings against the shared constants.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using System.Linq;

using static Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants.Constants;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants
{
    public static class Et200SpConstants
    {
        /// <summary>
        /// Picks the lookup table by protocol: ST7 uses NetworkTypeToNetworkComponentSt7 and every
        /// other protocol uses NetworkTypeToNetworkComponent. The stored sequence itself is
        /// returned. The choice is made eagerly, and only the items inside the sequence are
        /// produced lazily.
        /// </summary>
        public static IEnumerable<string> GetNetworkComponents(UserSelectionConfiguratorOptionalString networkType, UserSelectionConfiguratorOptionalString protocol)
        {
            // Without a protocol no table can be chosen, so the method returns before
            // networkType.Value is read.
            if(!protocol.HasValue) { return Enumerable.Empty<string>(); }

            // Example: ST7 with NETWORK_TYPE_IP_WIRELESS_COMMUNICATION returns the seven ST7
            // wireless numbers. Industrial Ethernet, WLAN and Other are keys in neither table, so
            // they reach the empty result.
            if (protocol.Value == PROTOCOL_ST7)
            {
                //ST7 networkComponents are hard coded as this ist not defined in the protocols
                if (!NetworkTypeToNetworkComponentSt7.TryGetValue(networkType.Value, out IEnumerable<string> networkComponentsSt7))
                {
                    return [];
                }
                else
                {
                    return networkComponentsSt7;
                }
            }
            else
            {
                // The keys are IP wireless, IP DSL and SHDSL only. TryGetValue throws
                // ArgumentNullException when networkType.Value is null, so a network type must be
                // present whenever a protocol is set.
                if (!NetworkTypeToNetworkComponent.TryGetValue(networkType.Value, out IEnumerable<string> networkComponents))
                {
                    return [];
                }
                return networkComponents;
            }
        }
        /// <summary>
        /// This is an iterator, so the switch runs only when the result is enumerated, not when the
        /// method is called. An unknown protocol yields nothing through the default branch. IXVONO3,
        /// IEC 60870 and ST7 share the same two processors.
        /// </summary>
        public static IEnumerable<string> GetTelecontrolComponents(UserSelectionConfiguratorOptionalString protocol)
        {
            switch (protocol.Value)
            {
                case PROTOCOL_IXVONO3:
                case PROTOCOL_IEC60870:
                case PROTOCOL_ST7:
                    yield return "6GK7542-6VX00-0XE0";
                    yield return "6GK7543-1MX00-0XE0";
                    break;
                case PROTOCOL_TELECONTROL_BASIC:
                    yield return "6GK7542-6VX00-0XE0";
                    break;
                default:
                    break;
            }
        }
        #region Configurator

        /// <summary>
        /// Enumeration returns the bus adapters in the declaration order shown.
        /// </summary>
        public static readonly IEnumerable<string> BusAdapters = new List<string>
        {
            "6ES7193-6AR00-0AA0", //Busadapter mit RJ-45-Anschluss
            "6ES7193-6AF00-0AA0", //Busadapter mit 5-poliger Easy-Conn-Steckklemme  
            "6ES7193-6AP00-0AA0", //Busadapter mit SUB-D-Buchse (RS232)
            "6ES7193-6AP20-0AA0", //Busadapter mit SUB-D-Buchse (RS422)
            "6ES7193-6AP40-0AA0"  //Busadapter mit SUB-D-Buchse (RS485)
        };

        /// <summary>
        /// The four protocols for this family. IEC 60870-5-101 is not among them, unlike S7-1500
        /// and S7-300.
        /// </summary>
        public static readonly IEnumerable<string> Protocols = new List<string>
        {
            PROTOCOL_IXVONO3,
            PROTOCOL_IEC60870,
            PROTOCOL_TELECONTROL_BASIC,
            PROTOCOL_ST7
        };

        /// <summary>
        /// Every protocol maps to the same NetworkTypes sequence, so ST7 gets no serial wireless
        /// option here, unlike on S7-1200.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> ProtocolToNetworkType
            = new Dictionary<string, IEnumerable<string>>()
            {
                { PROTOCOL_IXVONO3, NetworkTypes },
                { PROTOCOL_IEC60870, NetworkTypes },
                { PROTOCOL_TELECONTROL_BASIC, NetworkTypes },
                { PROTOCOL_ST7, NetworkTypes }
            };

        /// <summary>
        /// Each read of an iterator property creates a new iterator object. The dictionaries below
        /// each capture one of these objects, and every foreach over it runs the getter body again
        /// from the start.
        /// </summary>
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
        /// <summary>
        /// Nine IP wireless numbers. The ST7 variant below keeps the first six and
        /// 6GK5876-3AA02-2EA2, and drops 6GK5876-4AA00-2DA2 and 6GK5853-2EA00-2DA1.
        /// </summary>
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

        private static IEnumerable<string> NetworkComponentIpWirelessSt7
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
                yield return "6GK5876-3AA02-2EA2";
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
        /// The six network types offered for every protocol of this family, in enumeration order.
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
        /// Component lists here come from Constants rather than from the private properties of this
        /// class. Industrial Ethernet, WLAN and Other map to empty sequences, so a lookup for them
        /// succeeds and yields nothing. Being private, it is read only through
        /// ProtocolToNetworkTypeToNetworkComponents.
        /// </summary>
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
        /// The three keys share one inner dictionary instance. ST7 has no key here; its components
        /// are resolved by GetNetworkComponents through NetworkTypeToNetworkComponentSt7.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, IEnumerable<string>>> ProtocolToNetworkTypeToNetworkComponents
            = new Dictionary<string, Dictionary<string, IEnumerable<string>>>()
            {
                { PROTOCOL_IXVONO3, NetworkTypeToNetworkComponents },
                { PROTOCOL_IEC60870, NetworkTypeToNetworkComponents },
                { PROTOCOL_TELECONTROL_BASIC, NetworkTypeToNetworkComponents }
            };

        /// <summary>
        /// Holds only the three network types that have add-on hardware, so any other type gives
        /// GetNetworkComponents an empty result.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponent
            = new Dictionary<string, IEnumerable<string>>()
                {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, NetworkComponentIpWireless },
                { NETWORK_TYPE_IP_DSL, NetworkComponentDsl },
                { NETWORK_TYPE_SHDSL, NetworkComponentShdsl }
                };

        /// <summary>
        /// Same keys as NetworkTypeToNetworkComponent, and only the IP wireless entry differs. DSL
        /// and SHDSL reuse the same getters, so both tables list identical numbers for those two
        /// types.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponentSt7
        = new Dictionary<string, IEnumerable<string>>()
            {
                { NETWORK_TYPE_IP_WIRELESS_COMMUNICATION, NetworkComponentIpWirelessSt7 },
                { NETWORK_TYPE_IP_DSL, NetworkComponentDsl },
                { NETWORK_TYPE_SHDSL, NetworkComponentShdsl }
            };
        #endregion

    }
}
