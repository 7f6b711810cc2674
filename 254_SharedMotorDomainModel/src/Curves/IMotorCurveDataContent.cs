using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainModel.Curves;

/// <summary>
/// Gives curve access for one motor without per-call input, unlike IMotorCurveData, which takes its
/// input on every call.
/// </summary>
public interface IMotorCurveDataContent
{
    CurveData GetMainCurveData();
    CurveData GetSecondaryCurveData();

    /// <summary>
    /// Determines the main and secondary motor curves, while also accounting for the voltage filter settings and the data supplier used for the motor.
    /// </summary>
    /// <param name="voltage">The voltage used to determine the motor curve.</param>
    /// <returns>The main and secondary motor curve.</returns>
    (CurveData MainCurve, CurveData SecondaryCurve) GetMainAndSecondaryMotorCurves(double voltage);

    bool HasSecondaryCurveData();

    /// <summary>
    /// Null means not specified, which is distinct from false.
    /// </summary>
    bool? InterpolationContinuousAllowed { get; }

    InterpolationDirection? InterpolationDirectionContinuous { get; }

    InterpolationDirection? InterpolationDirectionMax { get; }
}
