using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts;

/// <summary>
///   Extension methods for SignalConnector enum
/// </summary>
public static class SignalConnectorEnumExtension
{
    /// <summary>
    ///     Get the text id for a signalConnector enum
    /// </summary>
    /// <param name="connector">The signalConnector enum to check</param>
    /// <returns>The text id of the signalConnector</returns>
    public static string GetTextId(this SignalConnector connector)
    {
        // M17/M23 sockets, flange-mounted connectors and Exposed reuse the same keys as
        // PowerCableConnector. Only RJ45 has a signal-only key. An unlisted value yields a
        // literal, not a text id.
        return connector switch
        {
            SignalConnector.M17SC => "ID_M17SC",  //Signal: M17SC
            SignalConnector.M23SC => "ID_M23SC",  //Signal: M23SC
            SignalConnector.M17FT => "ID_M17FT",  //Signal: M17FT
            SignalConnector.M23FT => "ID_M23FT",  //Signal: M23FT
            SignalConnector.RJ45 => "ID_AlienSignalConnectorRJ45",  // Signal: RJ45
            SignalConnector.Exposed => "ID_Exposed",  //Signal: Exposed
            _ => "<unknown connector: " + connector  // should never occur
        };
    }
}
