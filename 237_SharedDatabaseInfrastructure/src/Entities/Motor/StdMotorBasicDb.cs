/*
 * Series-level data for standard motors, reached through StdMotorProductDb.Basic: technology,
 * type, cooling, shaft, poles, inertia, brake, site limits, explosion protection and a torque
 * derating curve.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;


public class StdMotorBasicDb
{
    public int SeriesId { get; set; }
    public string SeriesName { get; set; }
    public MotorTechnologyDb Technology { get; set; }
    public CurrentCalculationMethodDb? CurrentCalculationMethod { get; set; }
    public MotorTypeDb Type { get; set; }
    public MotorCoolingMethodDb CoolingMethod { get; set; }
    public TemperatureClassDb TemperatureClass { get; set; }

    public double ShaftHeight { get; set; }
    /// <summary>
    /// Shaft height is stored twice, as a number and as a separate string; nothing here keeps the
    /// two in step.
    /// </summary>
    public string ShaftHeightString { get; set; }
    public int NumberOfPoles { get; set; }
    public double MotorInertia { get; set; }
    public double ThermalTimeConstant { get; set; }
    /// <summary>
    /// Nullable, so null means no brake value is recorded.
    /// </summary>
    public BrakeDb? Brake { get; set; }

    public double MaxAltitude { get; set; }
    public double MaxAmbientTemperature { get; set; }
    public DeratingTypeDb DeratingType { get; set; }
    public ExplosionProtectionGasDb ExplosionProtectionGas { get; set; }
    public ExplosionProtectionDustDb ExplosionProtectionDust { get; set; }
    public CurveDataDb<CurvePoint3DDb> DeratingCurveTorque { get; set; }
    public bool IsPauseReduced { get; set; }
    public bool IsDriveSystem { get; set; }
    public string InternalMotorType { get; set; }
    public string DeviceVersion { get; set; }
}
