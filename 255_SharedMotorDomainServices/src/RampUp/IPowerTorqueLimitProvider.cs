using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Provider for torque limit dependent on power limit
/// </summary>
internal interface IPowerTorqueLimitProvider
{
    /// <summary>
    /// Gets the power torque limit.
    /// </summary>
    /// <param name="speed">The speed.</param>
    /// <returns>powerTorque</returns>
    double? GetTorqueFromPower(double speed);

    /// <summary>
    /// Gets the regenerative power torque limit.
    /// </summary>
    /// <param name="speed">The speed.</param>
    /// <returns>powerTorque</returns>
    double? GetTorqueFromRegenerativePower(double speed);

    /// <summary>
    /// Gets the power torque limit curve.
    /// </summary>
    /// <param name="maxX">max speed</param>
    /// <param name="maxY">max torque</param>
    /// <returns>power torque limit curve</returns>
    ICurve2DAccessor GetPowerTorqueLimitCurve(double maxX, double maxY);

    /// <summary>
    /// Gets the regenerative power torque limit curve.
    /// </summary>
    /// <param name="maxX">max speed</param>
    /// <param name="maxY">max torque</param>
    /// <returns>power torque limit curve</returns>
    ICurve2DAccessor GetRegenerativePowerTorqueLimitCurve(double maxX, double maxY);
}
