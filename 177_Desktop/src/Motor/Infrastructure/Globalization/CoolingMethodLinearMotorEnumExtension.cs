using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for CoolingMethod enum
/// </summary>
public static class CoolingMethodLinearMotorEnumExtension
{
    /// <summary>
    ///     Get the text id of a coolingMethod enum
    /// </summary>
    /// <param name="coolingMethodLinearMotor">The coolingMethodLinearMotor enum to make the text from</param>
    /// <returns>The text id of the cooling method</returns>
    public static string GetTextId(this CoolingMethodLinearMotor coolingMethodLinearMotor)
    {
        // Water maps to the same ID_WaterCooling key that CoolingMethod.WaterCooling uses.
        switch (coolingMethodLinearMotor)
        {
            case CoolingMethodLinearMotor.WaterCooling:
                return "ID_WaterCooling";
            case CoolingMethodLinearMotor.SelfCooling:
                return "ID_NaturalCooling";
            // "<unknown>" is a literal, not a text id.
            default:
                return "<unknown>";
        }
    }
}
