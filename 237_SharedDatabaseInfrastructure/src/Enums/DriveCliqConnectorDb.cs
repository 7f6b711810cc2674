/*
 * Connector variants, each combining a type, plug or socket, and an IP rating. DbString texts use
 * underscores while member names run together, e.g. RJ45PlugIP20 for RJ45_plug_IP20.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DriveCliqConnectorDb
{
    [DbString("RJ45_plug_IP20")] RJ45PlugIP20,
    [DbString("RJ45_socket_IP20")] RJ45SocketIP20,
    [DbString("RJ45_plug_IP67")] RJ45PlugIP67,
    [DbString("RJ45_socket_IP67")] RJ45SocketIP67,
    [DbString("M12_plug_IP67")] M12PlugIP67,
    [DbString("M12_socket_IP67")] M12SocketIP67,
    /// <summary>
    /// FT in the text appears as FullThread in the member name, and SC below appears as
    /// SpeedConnect.
    /// </summary>
    [DbString("M17_FT_plug_IP67")] M17FullThreadPlugIP67,
    [DbString("M17_FT_socket_IP67")] M17FullThreadSocketIP67,
    [DbString("M17_SC_plug_IP67")] M17SpeedConnectPlugIP67,
    [DbString("M17_SC_socket_IP67")] M17SpeedConnectSocketIP67,
    [DbString("IX_plug_IP20")] IXPlugIP20,
    [DbString("IX_socket_IP20")] IXSocketIP20
}
