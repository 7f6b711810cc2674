/*
 * Maps a DriveCliqConnector value to the text id for its label. Most ids are
 * ID_DriveCliqConnector_ followed by the member name, covering M12, M17, RJ45 and Ix connectors as
 * plugs and sockets. The M17 and RJ45 connectors come in more than one variant, thread style or IP
 * rating, and each variant has its own id. Values without a case produce a diagnostic string that
 * contains the value, not an id.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class DriveCliqConnectorEnumExtension
    {
        public static string GetTextId(this DriveCliqConnector selection)
        {
            switch (selection)
            {
                case DriveCliqConnector.M12PlugIP67:
                    return "ID_DriveCliqConnector_M12PlugIP67";
                case DriveCliqConnector.M12SocketIP67:
                    return "ID_DriveCliqConnector_M12SocketIP67";
                case DriveCliqConnector.M17FullThreadPlugIP67:
                    return "ID_DriveCliqConnector_M17FullThreadPlugIP67";
                case DriveCliqConnector.M17FullThreadSocketIP67:
                    return "ID_DriveCliqConnector_M17FullThreadSocketIP67";
                case DriveCliqConnector.M17SpeedConnectPlugIP67:
                    return "ID_DriveCliqConnector_M17SpeedConnectPlugIP67";
                case DriveCliqConnector.M17SpeedConnectSocketIP67:
                    return "ID_DriveCliqConnector_M17SpeedConnectSocketIP67";
                case DriveCliqConnector.RJ45PlugIP20:
                    return "ID_DriveCliqConnector_RJ45PlugIP20";
                case DriveCliqConnector.RJ45PlugIP67:
                    return "ID_DriveCliqConnector_RJ45PlugIP67";
                case DriveCliqConnector.RJ45SocketIP20:
                    return "ID_DriveCliqConnector_RJ45SocketIP20";
                case DriveCliqConnector.RJ45SocketIP67:
                    return "ID_DriveCliqConnector_RJ45SocketIP67";
                // The Ix ids spell IX in capitals, so they do not match the member names letter
                // for letter.
                case DriveCliqConnector.IxPlugIP20:
                    return "ID_DriveCliqConnector_IXPlugIP20";
                case DriveCliqConnector.IxSocketIP20:
                    return "ID_DriveCliqConnector_IXSocketIP20";
                // Concatenation calls ToString on the enum, so a named member with no case yields
                // its name, and an unnamed raw value such as 42 yields "<unknown selection: 42".
                default:
                    return "<unknown selection: " + selection;
            }
        }
    }
}
