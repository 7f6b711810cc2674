using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for BrakeRequired enum
/// </summary>
public static class BrakeRequiredEnumExtension
{
    /// <summary>
    ///     Get the text id of a brakeRequired enum
    /// </summary>
    /// <param name="brakeRequired">The brakeRequired enum to make the text from</param>
    /// <returns>The text id of a BrakeRequired enum</returns>
    public static string GetTextId(this BrakeRequired brakeRequired)
    {
        // An unlisted value leaves the result as an empty string, not a text id.
        var result = "";
        switch (brakeRequired)
        {
            // The key ID_no is shared with DaisyChain.No, so changing its translation affects
            // both.
            case BrakeRequired.No:
                result = "ID_no";
                break;
            case BrakeRequired.Yes:
                result = "ID_Brake_yes_Emergency";
                break;
            case BrakeRequired.YesWithoutEmergency:
                result = "ID_Brake_yes_WO_Emergency";
                break;
        }
        return result;

    }
}
