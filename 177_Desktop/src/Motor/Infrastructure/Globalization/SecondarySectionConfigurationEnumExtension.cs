/*
 * Turns a SecondarySectionConfiguration value into the text ID that is shown for it.
 */
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

public static class SecondarySectionConfigurationEnumExtension
{
    public static string GetTextId(this SecondarySectionConfiguration secondarySectionConfiguration)
    {
        // Only Standard and StandardWithExtension have IDs; any other value, including an
        // undefined cast integer, yields "<unknown>" instead of an exception.
        return secondarySectionConfiguration switch
        {
            SecondarySectionConfiguration.Standard => "ID_SecondarySectionConfigurationStandard",
            SecondarySectionConfiguration.StandardWithExtension
                => "ID_SecondarySectionConfigurationStandardWithExtension",
            _ => "<unknown>"
        };
    }
}
