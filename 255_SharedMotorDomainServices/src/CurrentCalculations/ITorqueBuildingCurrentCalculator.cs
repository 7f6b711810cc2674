namespace Shared.Motor.DomainServices.CurrentCalculations;

/// <summary>
/// Calculator for torque building current
/// </summary>
public interface ITorqueBuildingCurrentCalculator
{
    /// <summary>
    /// Gets the torque building current for a load torque on a certain speed
    /// </summary>
    /// <param name="loadSpeedSigned">load speed</param>
    /// <param name="loadTorqueSigned">load torque</param>
    /// <returns>torque building current </returns>
    double? GetTorqueBuildingCurrent(double loadSpeedSigned, double loadTorqueSigned);

    /// <summary>
    /// Gets the torque constant for a load torque depending on the motor torque constant curve
    /// </summary>
    /// <param name="loadTorqueAbsolute">asolute load torque</param>
    /// <returns>KT from curve</returns>
    double? GetTorqueConstantFromCurve(double loadTorqueAbsolute);

    /// <summary>
    /// Gets the zero torque constant of the motor.
    /// </summary>
    double? KT0 { get; }

    /// <summary>
    /// Gets the maximal motor K_t.
    /// </summary>
    double? KTMax { get; }
}
