namespace Shared.Motor.DomainServices.CurrentCalculations;

/// <summary>
/// Calculator for current
/// </summary>
public interface ICurrentCalculatorForOneSegment
{
    /// <summary>
    /// Gets the current for a torque on a speed
    /// </summary>
    /// <param name="loadSpeedSigned">signed speed</param>
    /// <param name="loadTorqueSigned">signed torque</param>
    /// <param name="isTorqueOff">Is feed off torque for this segment</param>
    /// <returns>current</returns>
    double? GetCurrentForSegment(double loadSpeedSigned, double loadTorqueSigned, bool isTorqueOff = false);
}
