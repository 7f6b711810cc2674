using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.Motor.DomainModel.Enums.AlienMotor;

/// <summary>
///  Encapsulates the signal connector type
/// </summary>
public static class SignalConnectorExtension
{
    /// <summary>
    /// Converts the motor <see cref="SignalConnector">signal connector value</see> to the  Drive cliq connector enum value if exists, otherwise returns <see cref="DriveCliqConnector.None"/>.
    /// </summary>
    /// <param name="signalConnector">The <see cref="SignalConnector"/> value to convert in <see cref="DriveCliqConnector"/>.</param>
    public static DriveCliqConnector ToDqConnector(this SignalConnector? signalConnector)
    {
        // A null input falls into the discard arm and gives DriveCliqConnector.None, as does any
        // connector other than M17 and RJ45.
        return signalConnector switch
        {
            SignalConnector.M17SC => DriveCliqConnector.M17SpeedConnectSocketIP67,
            SignalConnector.M17FT => DriveCliqConnector.M17FullThreadSocketIP67,
            SignalConnector.RJ45 => DriveCliqConnector.RJ45SocketIP67,
            _ => DriveCliqConnector.None
        };
    }
}
