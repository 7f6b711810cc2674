/*
 * Lists the option ids, protocol ids, network types and network-component article numbers offered
 * for compact RTUs, and keys them by RTU article number in lookup tables. A caller goes from an
 * RTU article number to its network types through RtuTypeToNetworkType. It then goes from a
 * network type to its components through NetworkTypeToNetworkComponent or, per RTU, through
 * RtuTypeToNetworkTypeToNetworkComponents, which reuses the table in Constants.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;

public static class CompactRtuConstants
{
    public const string CompactRtu3000C = "CompactRtu3000C";

    public const string RtuOptionExternalRouter = "TelecontrolConfigurator.CompactRtuOptions.RtuExternalRouter";
    public const string RtuOptionInternalModem = "TelecontrolConfigurator.CompactRtuOptions.RtuInternalModem";
    
    /// <summary>
    /// Iterator properties build a new lazy sequence on each get. The sequences stored in the
    /// tables below restart from their first article number each time they are enumerated.
    /// </summary>
    private static IEnumerable<string> NetworkComponentDslCommunication
    {
        get
        {
            yield return "6GK5812-1AA00-2AA2";
            yield return "6GK5816-1AA00-2AA2";
        }
    }

    private static IEnumerable<string> NetworkComponentIpWirelessCommunication
    {
        get
        {
            yield return "6GK5856-2EA00-3DA1";
            yield return "6GK5874-2AA00-2AA2";
            yield return "6GK5874-3AA00-2AA2";
            yield return "6GK5876-3AA02-2BA2";
            yield return "6GK5876-4AA10-2BA2";
            yield return "6GK5876-4AA00-2BA2";
            yield return "6GK5876-4AA00-2DA2";
            yield return "6GK5876-3AA02-2EA2";
        }
    }
    
    private static IEnumerable<string> NetworkComponentShdslCommunication
    {
        get
        {
            yield return "6GK5826-2AB00-2AB2";
        }
    }

    public static readonly IEnumerable<string> Protocols =
    [
        "TelecontrolConfigurator.Protocol.Ixvono3",
        "TelecontrolConfigurator.Protocol.Iec60870",
        "TelecontrolConfigurator.Protocol.Mqtt",
        "TelecontrolConfigurator.Protocol.St7",
        "TelecontrolConfigurator.Protocol.TelecontrolBasic"
    ];
    
    private static IEnumerable<string> NetworkTypes
    {
        get
        {
            yield return "TelecontrolConfigurator.NetworkType.IpWirelessCommunication";
            yield return "TelecontrolConfigurator.NetworkType.IpDsl";
            yield return "TelecontrolConfigurator.NetworkType.Shdsl";
            yield return "TelecontrolConfigurator.NetworkType.IndustrialEthernet";
            yield return "TelecontrolConfigurator.NetworkType.Wlan";
            yield return "TelecontrolConfigurator.NetworkType.OtherNetworkTypes";
        }
    }

    /// <summary>
    /// Only two RTU article numbers are keys, and the second maps to an empty list, so it offers no
    /// network type. The indexer throws KeyNotFoundException for any other key.
    /// </summary>
    public static readonly Dictionary<string, IEnumerable<string>> RtuTypeToNetworkType =
        new()
        {
            { "6NH3112-0BB00-0XX0", NetworkTypes },
            { "6NH3112-5BB00-0XX0", [] }
        };

    /// <summary>
    /// Covers three of the six network types yielded by NetworkTypes. A lookup for the others, such
    /// as Wlan, finds no key.
    /// </summary>
    public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponent =
        new()
        {
            { "TelecontrolConfigurator.NetworkType.IpWirelessCommunication", NetworkComponentIpWirelessCommunication},
            { "TelecontrolConfigurator.NetworkType.IpDsl", NetworkComponentDslCommunication },
            { "TelecontrolConfigurator.NetworkType.Shdsl", NetworkComponentShdslCommunication }
        };
    
    /// <summary>
    /// Only one RTU article number is present, and it shares the full network-type table from
    /// Constants.
    /// </summary>
    public static readonly Dictionary<string, Dictionary<string, IEnumerable<string>>> RtuTypeToNetworkTypeToNetworkComponents =
        new()
        {
            { "6NH3112-0BB00-0XX0", Constants.NetworkTypeToNetworkComponents }
        };
}
