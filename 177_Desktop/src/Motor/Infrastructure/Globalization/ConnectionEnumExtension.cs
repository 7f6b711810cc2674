using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for Connection enum
/// </summary>
public static class ConnectionEnumExtension
{
    /// <summary>
    ///     Get the text id of a connection enum
    /// </summary>
    /// <param name="connection">The connection enum to make the text from</param>
    /// <returns>The text id of the connection</returns>
    public static string GetTextId(this Connection connection)
    {
        // Only Star and Delta have keys. Any other value returns an empty string.
        var result = "";
        switch (connection)
        {
            case Connection.Star:
                result = "ID_Connection_Star";
                break;
            case Connection.Delta:
                result = "ID_Connection_Delta";
                break;
        }
        return result;
    }
}
