using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations;

/// <summary>
/// Builder for calculating time curves
/// </summary>
public interface ITimeCurveBuilder
{
    /// <summary>
    /// Gets the start segment
    /// </summary>
    /// <param name="loadWithMotorInertia">The load with motor inertia.</param>
    /// <param name="loadWithoutMotorInertia">The load without motor inertia.</param>
    /// <param name="isLinearMotor">Is the load for a linear motor</param>
    /// <returns>start segment</returns>
    /// <exception cref="ArgumentNullException">throws exception when the input is null.</exception>
    /// <exception cref="InvalidOperationException">throws exception when the load cycle is empty.</exception>
    MotorTimeCurves GetTimeCurveInfos(ILoadCycleAtStage? loadWithMotorInertia, ILoadCycleAtStage? loadWithoutMotorInertia, bool isLinearMotor);
}
