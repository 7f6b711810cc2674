/*
 * Gathers the gearbox data provider, the motor database adapters, the calculator factory and the
 * power cable info provider into one object, so speed utilization code can receive them together.
 */
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

public class SpeedUtilizationDependencies
{
    public ISystemicDataAtGearboxProvider SystemicDataProvider { get; }
    public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
    public IDBAdapterForMotors DbAdapterForMotors { get; }
    public ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }
    public IPowerCableInfoProvider PowerCableInfoProvider { get; }

    /// <summary>
    /// Stores each argument as given, with no null checks, so a null dependency only shows up when
    /// it is used.
    /// </summary>
    public SpeedUtilizationDependencies(
        ISystemicDataAtGearboxProvider systemicDataProvider,
        IDBAdapterForMotorSeries dbAdapterForMotorSeries,
        IDBAdapterForMotors dbAdapterForMotors,
        ISpeedUtilizationCalculatorFactory speedUtilizationFactory,
        IPowerCableInfoProvider powerCableInfoProvider)
    {
        SystemicDataProvider = systemicDataProvider;
        DbAdapterForMotorSeries = dbAdapterForMotorSeries;
        DbAdapterForMotors = dbAdapterForMotors;
        SpeedUtilizationFactory = speedUtilizationFactory;
        PowerCableInfoProvider = powerCableInfoProvider;
    }
}
