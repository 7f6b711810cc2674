/*
 * Classifies motor Type values and converts a MotorSolution from the common model into this
 * model's Type. Type is tested with HasFlag, so a value may combine several flags.
 * IdentifyByConnection builds on IsTreatedAsServo and adds ConverterDutyMotor. MapToType returns
 * Type.None for any solution it does not list.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The Type extensions.
/// </summary>
public static class TypeExtensions
{
    /// <summary>
    /// Gets a value indicating whether this instance is Treated as a Servo Type.
    /// </summary>
    public static bool IsTreatedAsServo(this Type type)
    {
        // HasFlag is true when every bit of the tested flag is set in type, so a combined value
        // qualifies as soon as it carries any one of these six flags.
        if (type.HasFlag(Type.Servo) ||
            type.HasFlag(Type.SpindleCompact) ||
            type.HasFlag(Type.SpindleBuiltIn) ||
            type.HasFlag(Type.TorqueBuiltIn) ||
            type.HasFlag(Type.TorqueComplete) ||
            type.HasFlag(Type.BrushlessDCMotor))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Converts Shared.Motor.DomainModel.Enums.Type from Shared.Common.DomainModel.Commons.Enums.MotorSolution
    /// </summary>
    public static Type MapToType(this MotorSolution motorSolution)
    {
        // Each listed MotorSolution is compared for equality and returns one Type, so the order of
        // the checks does not affect the result.
        if(motorSolution == MotorSolution.SpindleCompact)
        {
            return Type.SpindleCompact;
        }
        if (motorSolution == MotorSolution.SpindleBuiltIn)
        {
            return Type.SpindleBuiltIn;
        }

        if (motorSolution == MotorSolution.MainsMotorAtConverter)
        {
            return Type.MainsMotorAtConverter;
        }

        if (motorSolution == MotorSolution.Servo)
        {
            return Type.Servo;
        }

        if (motorSolution == MotorSolution.TorqueComplete)
        {
            return Type.TorqueBuiltIn;
        }

        if (motorSolution == MotorSolution.TorqueBuiltin)
        {
            return Type.TorqueComplete;
        }

        if (motorSolution == MotorSolution.ConverterDutyMotor)
        {
            return Type.ConverterDutyMotor;
        }

        if (motorSolution == MotorSolution.ExtraLowVoltageBrushless)
        {
            return Type.BrushlessDCMotor;
        }

        // Any MotorSolution not listed above yields Type.None.
        return Type.None;
    }

    /// <summary>
    /// Shared.Motor.DomainModel.Enums.Type identified By Connection Or not.
    /// </summary>
    public static bool IdentifyByConnection(this Type type)
    {
        // ConverterDutyMotor is the only flag accepted here beyond those IsTreatedAsServo already
        // accepts.
        return type.IsTreatedAsServo() || type.HasFlag(Type.ConverterDutyMotor);
    }
}
