/*
 * Groups motor solutions into families (servo-like, spindle, torque, three-phase,
 * extra-low-voltage). From those groups it derives a default control mode and whether to identify
 * by connection. Most checks give false for values they do not list, but the voltage checks throw
 * for them.
 */
using System.ComponentModel;

namespace Shared.Common.DomainModel.Commons.Enums;

public static class MotorSolutionExtensions
{
    public static bool IsTreatedAsServo(this MotorSolution solution) => solution switch
    {
        MotorSolution.Servo => true,
        MotorSolution.SpindleBuiltIn => true,
        MotorSolution.SpindleCompact => true,
        MotorSolution.TorqueComplete => true,
        MotorSolution.TorqueBuiltin => true,
        MotorSolution.ExtraLowVoltageBrushless => true,
        _ => false
    };

    public static bool IsSpindleMotor(this MotorSolution solution) => solution switch
    {
        MotorSolution.SpindleCompact => true,
        MotorSolution.SpindleBuiltIn => true,
        _ => false
    };

    /// <summary>
    /// Null counts as not a spindle motor; any other value goes to the non-nullable overload.
    /// </summary>
    public static bool IsSpindleMotor(this MotorSolution? solution)
    {
        if (solution is null)
            return false;

        return solution.Value.IsSpindleMotor();
    }

    public static bool IsTorqueMotor(this MotorSolution solution) => solution switch
    {
        MotorSolution.TorqueComplete => true,
        MotorSolution.TorqueBuiltin => true,
        _ => false
    };

    public static bool IsThreePhaseMotor(this MotorSolution solution) => solution switch
    {
        MotorSolution.MainsMotorAtConverter => true,
        MotorSolution.ConverterDutyMotor => true,
        _ => false
    };

    /// <summary>
    /// Only MainsMotorAtConverter and ConverterDutyMotor give Vector. Linear, Alien, Servo and
    /// every other value give Servo.
    /// </summary>
    public static ControlMode GetDefaultControlMode(this MotorSolution solution)
    {
        if (!solution.IsThreePhaseMotor())
            return ControlMode.Servo;
        return ControlMode.Vector;
    }

    /// <summary>
    /// Lists every value it knows, so a value outside the list throws InvalidEnumArgumentException
    /// instead of counting as low voltage.
    /// </summary>
    public static bool IsExtraLowVoltage(this MotorSolution solution) => solution switch
    {
        MotorSolution.ExtraLowVoltageBrushless => true,
        MotorSolution.MainsMotorAtConverter => false,
        MotorSolution.Servo => false,
        MotorSolution.ConverterDutyMotor => false,
        MotorSolution.SpindleCompact => false,
        MotorSolution.SpindleBuiltIn => false,
        MotorSolution.TorqueComplete => false,
        MotorSolution.TorqueBuiltin => false,
        MotorSolution.Linear => false,
        MotorSolution.Alien => false,
        _ => throw new InvalidEnumArgumentException("unknown MotorSolution " + solution)
    };

    /// <summary>
    /// The plain negation of IsExtraLowVoltage, so it throws for the same unknown values.
    /// </summary>
    public static bool IsLowVoltage(this MotorSolution solution)
    {
        return !solution.IsExtraLowVoltage();
    }

    /// <summary>
    /// True for the six servo-like solutions plus ConverterDutyMotor. MainsMotorAtConverter, Linear
    /// and Alien give false.
    /// </summary>
    public static bool IdentifyByConnection(this MotorSolution solution)
    {
        return solution.IsTreatedAsServo() || solution == MotorSolution.ConverterDutyMotor;
    }
}
