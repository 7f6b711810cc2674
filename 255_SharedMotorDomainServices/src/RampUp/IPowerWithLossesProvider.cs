using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Provider for ramp up time with losses
/// </summary>
internal interface IPowerWithLossesProvider
{
    /// <summary>
    /// Gets the electrical ramp up motor power
    /// </summary>
    /// <param name="torqueOverSpeedCurve">A curve describing the torque over speed behaviour of the motor</param>
    /// <returns>Returns the maximum electrical ramp up motor power</returns>
    double? GetMaxElectricalRampUpMotorPower(ICurve2DAccessor torqueOverSpeedCurve);

    /// <summary>
    /// Gets the electrical ramp down motor power
    /// </summary>
    /// <param name="torqueOverSpeedCurve">A curve describing the torque over speed behaviour of the motor</param>
    /// <returns>The maximum electrical ramp down motor power</returns>
    double? GetMaxElectricalRampDownMotorPower(ICurve2DAccessor torqueOverSpeedCurve);
}
