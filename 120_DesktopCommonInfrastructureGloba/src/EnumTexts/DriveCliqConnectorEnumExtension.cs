using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class DriveCliqConnectorEnumExtension
    {
        /// <summary>
        /// Each connector maps to exactly one ID; plug and socket, and IP20 and IP67, of the same
        /// type stay distinct.
        /// </summary>
        public static string GetTextId(this DriveCliqConnector selection)
        {
            switch (selection)
            {
                case DriveCliqConnector.M12_PLUG_IP67:
                    return "ID_DriveCliqConnector_M12PlugIP67";
                case DriveCliqConnector.M12_SOCKET_IP67:
                    return "ID_DriveCliqConnector_M12SocketIP67";
                case DriveCliqConnector.M17_FULL_THREAD_PLUG_IP67:
                    return "ID_DriveCliqConnector_M17FullThreadPlugIP67";
                case DriveCliqConnector.M17_FULL_THREAD_SOCKET_IP67:
                    return "ID_DriveCliqConnector_M17FullThreadSocketIP67";
                case DriveCliqConnector.M17_SPEEDCONNECT_PLUG_IP67:
                    return "ID_DriveCliqConnector_M17SpeedConnectPlugIP67";
                case DriveCliqConnector.M17_SPEEDCONNECT_SOCKET_IP67:
                    return "ID_DriveCliqConnector_M17SpeedConnectSocketIP67";
                case DriveCliqConnector.RJ45_PLUG_IP20:
                    return "ID_DriveCliqConnector_RJ45PlugIP20";
                case DriveCliqConnector.RJ45_PLUG_IP67:
                    return "ID_DriveCliqConnector_RJ45PlugIP67";
                case DriveCliqConnector.RJ45_SOCKET_IP20:
                    return "ID_DriveCliqConnector_RJ45SocketIP20";
                case DriveCliqConnector.RJ45_SOCKET_IP67:
                    return "ID_DriveCliqConnector_RJ45SocketIP67";
                case DriveCliqConnector.IX_PLUG_IP20:
                    return "ID_DriveCliqConnector_IXPlugIP20";
                case DriveCliqConnector.IX_SOCKET_IP20:
                    return "ID_DriveCliqConnector_IXSocketIP20";
                // An unlisted value returns a marker string with the enum name appended instead of
                // a text ID, so it shows up visibly rather than throwing. The marker has no
                // closing bracket.
                default:
                    return "<unknown selection: " + selection;
            }
        }
    }
}
