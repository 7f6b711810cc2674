using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants
{
    /// <summary>
    /// Constants S7 400
    /// </summary>
    internal static class S7400Constants
    {
        /// <summary>
        /// Network Components DSL
        /// </summary>
        private static IEnumerable<string> NetworkComponentDsl
        {
            get
            {
                // Article numbers are compared as plain strings elsewhere, so the exact spelling
                // and punctuation must be kept when editing this list.
                yield return "6GK5812-1AA00-2AA2"; // SCALANCE M812-1 Basic ADSL2+
                yield return "6GK5816-1AA00-2AA2";
            }
        }

        /// <summary>
        /// Network Components IpWireless
        /// </summary>
        private static IEnumerable<string> NetworkComponentIpWireless
        {
            // Order follows the yield sequence; callers that show this list display the articles
            // in this order.
            get
            {
                yield return "6GK5856-2EA00-3DA1"; // SCALANCE MUM856-1
                yield return "6GK5874-2AA00-2AA2"; // SCALANCE M874-2 UMTS
                yield return "6GK5874-3AA00-2AA2"; // SCALANCE M874-3 LTE3
                yield return "6GK5876-3AA02-2BA2"; // SCALANCE M876-3 Wireless to multiple Ethernet
                yield return "6GK5876-4AA10-2BA2"; // SCALANCE M876-4 (ROK) Basic Wireless to multiple Ethernet/Radio
                yield return "6GK5876-4AA00-2BA2"; // SCALANCE M876-4 (ROK) Professional Wireless to multiple Ethernet/Radio
                yield return "6GK5876-4AA00-2DA2"; // SCALANCE M876-4 (ROK) Professional Wireless to multiple Ethernet/Radio
                yield return "6GK5876-3AA02-2EA2"; // SCALANCE M876-3 for North America Wireless to multiple Ethernet
                yield return "6GK5853-2EA00-2DA1"; // SCALANCE MUM853-1
            }
        }

        /// <summary>
        /// Network Components SHDSL
        /// </summary>
        private static IEnumerable<string> NetworkComponentShdsl
        {
            get
            {
                // Only one SHDSL article exists for this controller, so the list yields a single
                // item.
                yield return "6GK5826-2AB00-2AB2";
            }
        }

        /// <summary>
        /// Network Types
        /// </summary>
        private static IEnumerable<string> NetworkTypes
        {
            get
            {
                // These strings must equal the constants in TelecontrolConstants.NetworkType,
                // which are built as the same prefix plus the name; a spelling change here breaks
                // dictionary lookups keyed by those constants.
                yield return "TelecontrolConfigurator.NetworkType.IpWirelessCommunication";
                yield return "TelecontrolConfigurator.NetworkType.IpDsl";
                yield return "TelecontrolConfigurator.NetworkType.Shdsl";
                yield return "TelecontrolConfigurator.NetworkType.IndustrialEthernet";
                yield return "TelecontrolConfigurator.NetworkType.Wlan";
                yield return "TelecontrolConfigurator.NetworkType.OtherNetworkTypes";
            }
        }

        /// <summary>
        /// Network Types including Serial
        /// </summary>
        private static IEnumerable<string> NetworkTypesWithSerial
        {
            get
            {
                // Same list as NetworkTypes with SerialWirelessCommunication inserted before
                // OtherNetworkTypes, so "other" stays last in the offered choices.
                yield return "TelecontrolConfigurator.NetworkType.IpWirelessCommunication";
                yield return "TelecontrolConfigurator.NetworkType.IpDsl";
                yield return "TelecontrolConfigurator.NetworkType.Shdsl";
                yield return "TelecontrolConfigurator.NetworkType.IndustrialEthernet";
                yield return "TelecontrolConfigurator.NetworkType.Wlan";
                yield return "TelecontrolConfigurator.NetworkType.SerialWirelessCommunication";
                yield return "TelecontrolConfigurator.NetworkType.OtherNetworkTypes";
            }
        }

        /// <summary>
        /// Get Network Components
        /// </summary>
        public static IEnumerable<string> GetNetworkComponents(UserSelectionConfiguratorOptionalString networkType)
        {
            // An unmapped network type (industrial Ethernet, WLAN, other, serial) yields an empty
            // sequence instead of throwing, so callers can enumerate the result without a key
            // check.
            if (!NetworkTypeToNetworkComponent.TryGetValue(networkType.Value, out var networkComponent))
                return Enumerable.Empty<string>();

            return networkComponent;
        }

        /// <summary>
        /// Get Telecontrol Components
        /// </summary>
        public static IEnumerable<string> GetTelecontrolComponents(UserSelectionConfiguratorOptionalString protocol)
        {
            // Iterator method: the switch runs only when the result is enumerated, and an unknown
            // protocol yields an empty sequence.
            switch (protocol.Value)
            {
                case TelecontrolConstants.Protocol.Ixvono3:
                    yield return "6NH7803-4BA00-0AA0"; // TIM 1531 IRC ENTERPRISE
                    yield return "6GK7543-1MX00-0XE0";
                    break;
                // Both IEC 60870 variants share one telecontrol article.
                case TelecontrolConstants.Protocol.Iec60870:
                case TelecontrolConstants.Protocol.Iec60870_5_101:
                    yield return "6GK7543-1MX00-0XE0";
                    break;
                case TelecontrolConstants.Protocol.St7:
                    yield return "6NH7800-4BA00"; // TIM1531-irc
                    yield return "6GK7543-1MX00-0XE0";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only these four protocols are offered for this controller; TelecontrolBasic and Mqtt are
        /// not in the list.
        /// </summary>
        public static readonly IEnumerable<string> Protocols = new List<string> { TelecontrolConstants.Protocol.Ixvono3, TelecontrolConstants.Protocol.Iec60870, TelecontrolConstants.Protocol.Iec60870_5_101, TelecontrolConstants.Protocol.St7 };

        /// <summary>
        /// Iec60870_5_101 is limited to the single Serial network type, while St7 also allows
        /// serial wireless communication.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> ProtocolToNetworkType = new Dictionary<string, IEnumerable<string>>
        {
            { TelecontrolConstants.Protocol.Ixvono3, NetworkTypes },
            { TelecontrolConstants.Protocol.Iec60870, NetworkTypes },
            { TelecontrolConstants.Protocol.Iec60870_5_101, Enumerable.Repeat(TelecontrolConstants.NetworkType.Serial, 1) },
            { TelecontrolConstants.Protocol.St7, NetworkTypesWithSerial }
        };

        /// <summary>
        /// Only Ixvono3 and St7 have component mappings here; lookups for the IEC protocols find no
        /// entry and must be handled by the caller.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, IEnumerable<string>>> ProtocolToNetworkTypeToNetworkComponents = new Dictionary<string, Dictionary<string, IEnumerable<string>>>
        {
            { TelecontrolConstants.Protocol.Ixvono3, Constants.NetworkTypeToNetworkComponents },
            { TelecontrolConstants.Protocol.St7, Constants.NetworkTypeToNetworkComponents }
        };

        /// <summary>
        /// Keys are built from the NetworkType constants, so they match the strings yielded by
        /// NetworkTypes and NetworkTypesWithSerial.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponent = new Dictionary<string, IEnumerable<string>>
        {
            { TelecontrolConstants.NetworkType.IpWirelessCommunication, NetworkComponentIpWireless },
            { TelecontrolConstants.NetworkType.IpDsl, NetworkComponentDsl },
            { TelecontrolConstants.NetworkType.Shdsl, NetworkComponentShdsl }
        };
    }
}
