using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts;

/// <summary>
///   Extension methods for PowerCableConnector enum
/// </summary>
public static class PowerCableConnectorEnumExtension
{
    /// <summary>
    ///     Get the text id for a powerCableConnector enum
    /// </summary>
    /// <param name="connector">The powerCableConnector enum to check</param>
    /// <returns>The text id of the powerCableConnector</returns>
    public static string GetTextId(this PowerCableConnector connector)
    {
        // Socket and flange-mounted values share their text ids with SignalConnector (ID_M17SC,
        // ID_M17FT, ID_Exposed and so on). Renaming one of these keys changes the power and signal
        // texts together. The fallback returns a literal with the enum name, not a text id, so a
        // translation lookup on it finds no entry.
        return connector switch
        {
            PowerCableConnector.M12SC => "ID_M12SC",  //Power: M12SC
            PowerCableConnector.M17SC => "ID_M17SC",  //Power: M17SC
            PowerCableConnector.M23SC => "ID_M23SC",  //Power: M23SC
            PowerCableConnector.M40SC => "ID_M40SC",  //Power: M40SC
            PowerCableConnector.M17FT => "ID_M17FT",  //Power: M17FT
            PowerCableConnector.M23FT => "ID_M23FT",  //Power: M23FT
            PowerCableConnector.M40FT => "ID_M40FT",  //Power: M40FT
            PowerCableConnector.M58FT => "ID_M58FT",  //Power: M58FT
            PowerCableConnector.TBox => "ID_TerminalBox",  //Power: TerminalBox
            PowerCableConnector.Exposed => "ID_Exposed",  //Power: Exposed
            _ => "<unknown connector: " + connector  // should never occur
        };
    }
}
