/*
 * Picks the text ID for the motor-size label, which is worded differently for brushless DC motors
 * than for all other motor types.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.Infrastructure.Globalization;

public static class SpecialUiTexts
{
    public static string GetTextIdForMotorSize(MotorSolution motorSolution)
    {
        // Converts the solution to a Type with MapToType and reuses the Type overload, so both
        // overloads always give the same ID.
        return GetTextIdForMotorSize(motorSolution.MapToType());
    }

    public static string GetTextIdForMotorSize(Type type)
    {
        // Only BrushlessDCMotor gets "ID_MotorFrameSize"; every other Type, including values added
        // later, falls back to "ID_ShaftHeight".
        if (type == Type.BrushlessDCMotor)
        {
            return "ID_MotorFrameSize";
        }
        else
        {
            return "ID_ShaftHeight"; // NOSONAR
        }
    }
}
