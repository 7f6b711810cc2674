/*
 * Classifies ports as uplink ports and converts them to and from text, where the enum's '_' is
 * written as '/'.
 */
using System;
using System.Runtime.CompilerServices;

namespace Shared.Common.DomainModel.Commons.DriveCliq;

// The enum Port itself is declared (with its port numbers as values) in Port.cs.

public static class PortExtensions
{
    /// <summary>
    /// True only for X200, X400, X500, X500_1 and X500_2.
    /// </summary>
    public static bool IsUplinkPort(this Port port)
    {
        switch (port)
        {
            case Port.X200:
            case Port.X400:
            case Port.X500:
            case Port.X500_1:
            case Port.X500_2:
                return true;

            default:
                return false;
        }
    }
}

public static class PortConverter
{
    public static string ToPortText(this Port port)
    {
        // None maps to an empty string, not to "None".
        if (port == Port.None)
        {
            return string.Empty;
        }

        // For example, X500_1 gives "X500/1".
        return port.ToString().Replace('_', '/');
    }

    public static Port ToPort(this string? portText)
    {
        // Null or unparsable text gives None.
        if (Enum.TryParse<Port>(portText?.Replace('/', '_') , out var port))
        {
            return port;
        }

        return Port.None;
    }
}
