using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for GearBoxRating enum
/// </summary>
public static class GearBoxRatingEnumExtension
{
    /// <summary>
    ///     Get the text id of a gearBoxRating enum
    /// </summary>
    /// <param name="gearBoxRating">The gearBoxRating enum to make the text from</param>
    /// <returns>The text id of the gear box rating</returns>
    public static string GetTextId(this GearBoxRating gearBoxRating)
    {
        // An unlisted rating returns an empty string.
        var result = "";
        switch (gearBoxRating)
        {
            case GearBoxRating.EnduranceStrength:
                result = "Sizer_ID_GearBoxRating_EnduranceStrength";
                break;
            case GearBoxRating.FatigueStrength:
                result = "Sizer_ID_GearBoxRating_FatigueStrength";
                break;
        }
        return result;
    }

}
