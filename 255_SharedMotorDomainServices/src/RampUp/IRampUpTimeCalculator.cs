using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Calculator for ramp up time
/// </summary>
internal interface IRampUpTimeCalculator
{
    /// <summary>
    /// Calculates the ramp up time for a speed step with given dynamic speed and torque limits.
    /// </summary>
    /// <param name="previousSpeed">The speed at the beginning</param>
    /// <param name="actualSpeed">The speed at the end</param>
    /// <param name="maxTorque">The maximum torque to use</param>
    /// <returns>rampUpTime</returns>
    (double?, double) CalculateRampUpTime(double previousSpeed, double actualSpeed, double maxTorque);

    /// <summary>
    /// Calculates the ramp down time for a speed step with given dynamic speed and torque limits.
    /// </summary>
    /// <param name="previousSpeed">The speed at the end</param>
    /// <param name="actualSpeed">The speed at the beginning</param>
    /// <param name="maxTorque">The maximum torque to use</param>
    /// <returns>rampDownTime</returns>
    (double?, double) CalculateRampDownTime(double previousSpeed, double actualSpeed, double maxTorque);

    /// <summary>
    /// Get counter torque curve
    /// </summary>
    /// <param name="maxRampUpSpeed">max ramp up speed</param>
    ICurve2DAccessor GetCounterTorqueCurve(double maxRampUpSpeed);
}
