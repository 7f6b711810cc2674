using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums.AlienMotor;

/// <summary>
///  Encapsulates the technology enumeration type.
/// </summary>
public static class TechnologyEnumExtension
{
    /// <summary>
    /// Checks if the selected motor technology is synchronous.
    /// </summary>
    /// <param name="value">Technology value.</param>
    public static bool IsSynchronousTechnology(this Technology value)
    {
        // Only rotary and linear synchronous count; every other value, including any added later,
        // is reported as false.
        return value switch
        {
            Technology.RotarySynchronous or Technology.LinearSynchronous => true,
            _ => false
        };
    }

    /// <summary>
    /// Checks if the selected motor technology is rotary type.
    /// </summary>
    /// <param name="value">Technology value.</param>
    public static bool IsRotaryTechnology(this Technology value)
    {
        return value switch
        {
            Technology.RotaryAsynchronous or Technology.RotarySynchronous => true,
            _ => false
        };
    }

    /// <summary>
    /// Checks if the selected motor technology is linear type.
    /// </summary>
    /// <param name="value">Technology value.</param>
    public static bool IsLinearTechnology(this Technology value)
    {
        // Linear synchronous is the only value treated as linear here.
        return Technology.LinearSynchronous == value;
    }

    /// <summary>
    /// Only rotary asynchronous motors get V/f control by default; every other technology gets
    /// ControlMode.Servo.
    /// </summary>
    public static ControlMode GetDefaultControlMode(this Technology technology)
    {
        return technology == Technology.RotaryAsynchronous ? ControlMode.V_f : ControlMode.Servo;
    }

}
