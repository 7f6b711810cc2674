/*
 * Maps DRIVE-CLiQ connector kinds to UI text ids and returns fixed lists of those ids for choosing
 * connectors. The constructor fills the base table uiTextValues. Each list method reads that table
 * by key, so a connector added to a list also needs an entry in the constructor.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.UI.Backend.EnumMappers;

public class DriveCliqConnectorEnumMapper : EnumMapperBase<DriveCliqConnector>
{
    /// <summary>
    /// Returns only the IP67 connectors: plug before socket for M12, M17 full thread and M17 speed
    /// connect, then the RJ45 plug and socket. IP20 connectors are left out. A new list is built on
    /// each call.
    /// </summary>
    public List<string> GetIp67Connectors()
    {
        List<string> result = new List<string>()
        {
            uiTextValues[DriveCliqConnector.M12PlugIP67],
            uiTextValues[DriveCliqConnector.M17FullThreadPlugIP67],
            uiTextValues[DriveCliqConnector.M17SpeedConnectPlugIP67],
            uiTextValues[DriveCliqConnector.M12SocketIP67],
            uiTextValues[DriveCliqConnector.M17FullThreadSocketIP67],
            uiTextValues[DriveCliqConnector.M17SpeedConnectSocketIP67],
            uiTextValues[DriveCliqConnector.RJ45PlugIP67],
            uiTextValues[DriveCliqConnector.RJ45SocketIP67]
        };

        return result;
    }

    /// <summary>
    /// Returns all twelve mapped connectors, with the socket before the plug in every pair.
    /// </summary>
    public List<string> GetTextIdsForModuleEnds()
    {
        return new List<string>()
        {
            uiTextValues[DriveCliqConnector.M12SocketIP67],
            uiTextValues[DriveCliqConnector.M12PlugIP67],
            uiTextValues[DriveCliqConnector.M17FullThreadSocketIP67],
            uiTextValues[DriveCliqConnector.M17FullThreadPlugIP67],
            uiTextValues[DriveCliqConnector.M17SpeedConnectSocketIP67],
            uiTextValues[DriveCliqConnector.M17SpeedConnectPlugIP67],
            uiTextValues[DriveCliqConnector.RJ45SocketIP20],
            uiTextValues[DriveCliqConnector.RJ45PlugIP20],
            uiTextValues[DriveCliqConnector.RJ45SocketIP67],
            uiTextValues[DriveCliqConnector.RJ45PlugIP67],
            uiTextValues[DriveCliqConnector.IxSocketIP20],
            uiTextValues[DriveCliqConnector.IxPlugIP20]
        };
    }

    /// <summary>
    /// Holds the same twelve ids as GetTextIdsForModuleEnds. Only the Ix pair is reversed (plug
    /// before socket), which changes the displayed order only.
    /// </summary>
    public List<string> GetTextIdsForMotorEnds()
    {
        return new List<string>()
        {
            uiTextValues[DriveCliqConnector.M12SocketIP67],
            uiTextValues[DriveCliqConnector.M12PlugIP67],
            uiTextValues[DriveCliqConnector.M17FullThreadSocketIP67],
            uiTextValues[DriveCliqConnector.M17FullThreadPlugIP67],
            uiTextValues[DriveCliqConnector.M17SpeedConnectSocketIP67],
            uiTextValues[DriveCliqConnector.M17SpeedConnectPlugIP67],
            uiTextValues[DriveCliqConnector.RJ45SocketIP20],
            uiTextValues[DriveCliqConnector.RJ45PlugIP20],
            uiTextValues[DriveCliqConnector.RJ45SocketIP67],
            uiTextValues[DriveCliqConnector.RJ45PlugIP67],
            uiTextValues[DriveCliqConnector.IxPlugIP20],
            uiTextValues[DriveCliqConnector.IxSocketIP20]
        };
    }

    /// <summary>
    /// The capacity of 14 is only an initial size; twelve entries are added. The Ix text ids are
    /// spelled with an upper-case IX.
    /// </summary>
    public DriveCliqConnectorEnumMapper() : base(
        new Dictionary<DriveCliqConnector, string>(14)
        {
            { DriveCliqConnector.M12PlugIP67, "ID_DriveCliqConnector_M12PlugIP67" },
            { DriveCliqConnector.M12SocketIP67, "ID_DriveCliqConnector_M12SocketIP67" },
            { DriveCliqConnector.M17FullThreadPlugIP67, "ID_DriveCliqConnector_M17FullThreadPlugIP67" },
            { DriveCliqConnector.M17FullThreadSocketIP67, "ID_DriveCliqConnector_M17FullThreadSocketIP67" },
            { DriveCliqConnector.M17SpeedConnectPlugIP67, "ID_DriveCliqConnector_M17SpeedConnectPlugIP67" },
            { DriveCliqConnector.M17SpeedConnectSocketIP67, "ID_DriveCliqConnector_M17SpeedConnectSocketIP67" },
            { DriveCliqConnector.RJ45PlugIP20, "ID_DriveCliqConnector_RJ45PlugIP20" },
            { DriveCliqConnector.RJ45PlugIP67, "ID_DriveCliqConnector_RJ45PlugIP67" },
            { DriveCliqConnector.RJ45SocketIP20, "ID_DriveCliqConnector_RJ45SocketIP20" },
            { DriveCliqConnector.RJ45SocketIP67, "ID_DriveCliqConnector_RJ45SocketIP67" },
            { DriveCliqConnector.IxPlugIP20, "ID_DriveCliqConnector_IXPlugIP20" },
            { DriveCliqConnector.IxSocketIP20, "ID_DriveCliqConnector_IXSocketIP20" }
        })
    {
    }
}
