/*
 * Gives the configurator code for a gear lubricant: only FoodQuality maps to "FB", and every other
 * value falls back to "Standard". Also lists both lubricants in a fresh list.
 */
using System.Collections.Generic;

namespace Shared.Motor.DomainModel.Enums;

public static class GearLubricantEnumExtension
{
    public static string GetValueForConfigurator(this GearLubricant gearLubricant)
    {
        return gearLubricant switch
        {
            GearLubricant.FoodQuality => "FB",
            _ => "Standard"
        };
    }

    public static List<GearLubricant> GetAllValues()
    {
        return new List<GearLubricant>
        {
            GearLubricant.Standard,
            GearLubricant.FoodQuality,
        };
    }
}
