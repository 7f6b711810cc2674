using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for InertiaClass enum
/// </summary>
public static class InertiaClassEnumExtension
{
    /// <summary>
    ///     Get the text id of a inertiaClass enum
    /// </summary>
    /// <param name="inertiaClass">The inertiaClass enum to make the text from</param>
    /// <returns>The text id of the InertiaClass</returns>
    public static string GetTextId(this InertiaClass inertiaClass)
    {
        // The key names do not follow the enum names. For example, LDHighInertiaLosForcedCooled
        // maps to ID_InertiaClass_Compact. An unlisted value returns an empty string.
        var result = "";
        switch (inertiaClass)
        {
            case InertiaClass.Any:
                result = "ID_Any";
                break;
            case InertiaClass.HighDynamicLowInertia:
                result = "ID_InertiaClass_HighDynamicLowInertia";
                break;
            case InertiaClass.Compact:
                result = "ID_InertiaClass_Compact";
                break;
            case InertiaClass.HighInertia:
                result = "ID_InertiaClass_HighInertia";
                break;
        }
        return result;
    }
}
