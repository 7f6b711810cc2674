using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for RatedSpeed enum
/// </summary>
public static class RatedSpeedEnumExtension
{
    /// <summary>
    ///     Get the text id of a ratedSpeed enum
    /// </summary>
    /// <param name="ratedSpeed">The ratedSpeed enum to make the text from</param>
    /// <returns>The text id of the rated speed</returns>
    public static string GetTextId(this RatedSpeed ratedSpeed)
    {
        // Each key is "ID_RatedSpeed_<n>rpm", with n taken from the enum name. An unlisted speed
        // returns an empty string.
        var result = "";

        switch (ratedSpeed)
        {
            // Any maps to the generic ID_Any key shared with other enums.
            case RatedSpeed.Any:
                result = "ID_Any";
                break;
            case RatedSpeed.Rpm750:
                result = "ID_RatedSpeed_750rpm";
                break;
            case RatedSpeed.Rpm1000:
                result = "ID_RatedSpeed_1000rpm";
                break;
            case RatedSpeed.Rpm1500:
                result = "ID_RatedSpeed_1500rpm";
                break;
            case RatedSpeed.Rpm2000:
                result = "ID_RatedSpeed_2000rpm";
                break;
            case RatedSpeed.Rpm3000:
                result = "ID_RatedSpeed_3000rpm";
                break;
            case RatedSpeed.Rpm4500:
                result = "ID_RatedSpeed_4500rpm";
                break;
            case RatedSpeed.Rpm6000:
                result = "ID_RatedSpeed_6000rpm";
                break;
        }
        return result;
    }
}
