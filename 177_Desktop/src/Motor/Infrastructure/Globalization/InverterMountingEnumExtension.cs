using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for InverterMounting enum
/// </summary>
public static class InverterMountingEnumExtension
{
    /// <summary>
    ///     Get the text id of a inverterMounting enum
    /// </summary>
    /// <param name="mounting">The inverterMounting enum to make the text from</param>
    /// <returns>The text id of the mounting</returns>
    public static string GetTextId(this InverterMounting mounting)
    {
        // An unlisted mounting returns an empty string.
        var result = "";
        switch (mounting)
        {
            case InverterMounting.MotorMounted:
                result = "ID_InverterMounting_Motor";
                break;
            case InverterMounting.WallMounted:
                result = "ID_InverterMounting_Wall";
                break;
        }
        return result;
    }
}
