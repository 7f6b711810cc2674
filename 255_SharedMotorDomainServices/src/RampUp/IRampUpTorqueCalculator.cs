using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Calculator for ramp up limits
/// </summary>
internal interface IRampUpTorqueCalculator
{
    /// <summary>
    /// Gets the available ramp up speed and torque to reach a defined smaller ramp up time than calculated before
    /// </summary>
    /// <param name="speed">smaller than ramp up speed from previous step</param>
    /// <returns>torqueShare</returns>
    double? GetAvailableRampUpTorque(double speed);

    /// <summary>
    /// Gets the available ramp down speed and torque to reach a defined smaller ramp down time than calculated before
    /// </summary>
    /// <param name="speed">smaller than ramp down speed from previous step</param>
    /// <returns>torqueShare</returns>
    double? GetAvailableRampDownTorque(double speed);

    /// <summary>
    /// Gets the ramp up limiting curves
    /// </summary>
    /// <returns>RampUpTorqueLimits</returns>
    RampUpTorqueLimits GetRampUpLimitCurves();
}
