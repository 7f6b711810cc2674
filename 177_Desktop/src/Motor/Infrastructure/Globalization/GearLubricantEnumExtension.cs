using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for GearLubricant enum
/// </summary>
public static class GearLubricantEnumExtension
{
    /// <summary>
    ///     Get the text id of a gearLubricant enum
    /// </summary>
    /// <param name="gearLubricant">The gearLubricant enum to make the text from</param>
    /// <returns>The text id of the gear lubricant</returns>
    public static string GetTextId(this GearLubricant gearLubricant)
    {
        // Food quality uses the key spelling "FoodQuality", not the enum spelling "Foodquality".
        var result = "";
        switch (gearLubricant)
        {
            case GearLubricant.Standard:
                result = "ID_GearLubricant_Standard";
                break;
            case GearLubricant.FoodQuality:
                result = "ID_GearLubricant_FoodQuality";
                break;
        }
        return result;
    }
}
