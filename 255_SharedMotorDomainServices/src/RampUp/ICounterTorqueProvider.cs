using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Provider for counter torque dependent on speed
/// </summary>
internal interface ICounterTorqueProvider
{
    /// <summary>
    /// Gets the counter torque from maxSpeed to zero speed at a given speed.
    /// Negativ for ramp up time or positiv for ramp down time.
    /// </summary>
    /// <param name="speed">The speed.</param>
    /// <returns>counter torque</returns>
    double? GetCounterTorque(double speed);

    /// <summary>
    /// Gets the counter torque curve.
    /// </summary>
    /// <param name="maxSpeed">max speed</param>
    /// <returns>counter torque curve</returns>
    ICurve2DAccessor GetCounterTorqueCurve(double maxSpeed);
}
