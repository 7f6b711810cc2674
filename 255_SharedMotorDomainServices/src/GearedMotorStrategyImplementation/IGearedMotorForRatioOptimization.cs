using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;

namespace Shared.Motor.DomainServices.GearedMotorStrategyImplementation;

/// <summary>
/// Interface for optimization of geared motor or drive system.
/// </summary>
public interface IGearedMotorForRatioOptimization
{
    /// <summary>
    /// Gets value indicating whether load value is in warning or error from ratio optimization perspective.
    /// </summary>
    /// <returns>ValidationResult.</returns>
    ValidationResult? GetLoadStatus();

    /// <summary>
    /// Gets value indicating whether sum value is in warning or error from ratio optimization perspective.
    /// </summary>
    /// <returns>ValidationResult.</returns>
    ValidationResult? GetSumStatus();

    /// <summary>
    /// Gets the maximum utilization in percent.
    /// </summary>
    double? GetMaxUtilization();

    /// <summary>
    /// Gets the minimum constant frequency in Hz.
    /// </summary>
    /// <returns>Minimum constant frequency.</returns>
    double? GetMinConstantFrequency();

    /// <summary>
    /// Gets the Average load speed.
    /// </summary>
    /// <exception cref="InvalidOperationException">Load cycle is empty.</exception>
    /// <returns>Average load speed.</returns>
    double? GetAverageLoadSpeed();

    /// <summary>
    /// Gets the gearbox data.
    /// </summary>
    /// <returns>The gearbox data.</returns>
    GearBoxData GetGearboxData();

    /// <summary>
    /// Gets the gearboxed motor or drive system data.
    /// </summary>
    /// <returns>The gearboxed motor or drive system data.</returns>
    GearedMotorOrDriveSystemData GetGearedMotorOrDriveSystemData();

    /// <summary>
    /// Gets the adapter geared motor data.
    /// </summary>
    /// <returns>The adapter gearbox</returns>
    AdapterGearedMotorData GetAdapterGearedMotorData();
}
