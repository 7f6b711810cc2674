/*
 * Answers two questions about a GearboxType: whether it is right-angle, and which GearboxCategory
 * it falls in. The answers differ for some types: BevelHelical and PrecisionRightAnglePlanetary
 * count as right-angle but map to Standard. HelicalWorm, Worm, ElectrifiedMonorail and
 * RightAnglePlanetary are right-angle and also map to Worm.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums;

public static class GearboxTypeEnumExtension
{
    public static bool IsRightAngle(this GearboxType gearboxType)
    {
        return gearboxType == GearboxType.BevelHelical || gearboxType == GearboxType.HelicalWorm ||
               gearboxType == GearboxType.Worm || gearboxType == GearboxType.ElectrifiedMonorail ||
               gearboxType == GearboxType.RightAnglePlanetary || gearboxType == GearboxType.PrecisionRightAnglePlanetary;
    }

    public static GearboxCategory ConvertType2Category(this GearboxType gearboxType)
    {
        return gearboxType switch
        {
            GearboxType.HelicalWorm or GearboxType.Worm or GearboxType.ElectrifiedMonorail or GearboxType.RightAnglePlanetary => GearboxCategory.Worm,
            _ => GearboxCategory.Standard
        };
    }
}
