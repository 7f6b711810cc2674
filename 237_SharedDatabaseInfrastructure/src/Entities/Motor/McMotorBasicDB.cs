/*
 * Series-level data for a motor: series id and name, technology, type, cooling, shaft height,
 * poles, inertia, thermal and winding constants, electrical constants, brake, site limits,
 * explosion protection and two derating curves. Required values are plain doubles and enums, and
 * optional ones are nullable. The class has no Id of its own and is reached through a product's
 * Basic property.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class McMotorBasicDb
    {
        public int SeriesId { get; set; }
        public string? SeriesName { get; set; }
        public MotorTechnologyDb Technology { get; set; }
        public CurrentCalculationMethodDb? CurrentCalculationMethod { get; set; }
        public MotorTypeDb Type { get; set; }
        public MotorCoolingMethodDb CoolingMethod { get; set; }
        /// <summary>
        /// Shaft height is kept twice, as a number and as text, and nothing here keeps the two in
        /// step.
        /// </summary>
        public double ShaftHeight {get;set;}
        public string? ShaftHeightString { get; set; }
        public int NumberOfPoles { get; set; }
        public double MotorInertia { get; set; }
        public double ThermalTimeConstant { get; set; }
        /// <summary>
        /// ThermalTimeConstant above is required, while this factor and the winding values that
        /// follow may be null.
        /// </summary>
        public double? ThermalTimeConstantFactor { get; set; }
        public double? WindingTimeConstant { get; set; }
        public double? WindingTempErrorLimit { get; set; }
        public double? VoltageConstant { get; set; }
        public double? StrandResistanceCold { get; set; }
        public double? RotatingFieldInductanceTransverse { get; set; }
        public double? RotatingFieldInductanceLongitudinal { get; set; }
        public double? InductanceOfSeriesReactor { get; set; }
        public double? IronPowerLoss { get; set; }
        public InertiaClassDb? InertiaClass { get; set; }
        public BrakeDb? Brake { get; set; }
        public double MaxAltitude { get; set; } 
        public double MaxAmbientTemperature { get; set; }
        public double? CoolantTempRated { get; set; }
        public ExplosionProtectionGasDb ExplosionProtectionGas { get; set; }
        public ExplosionProtectionDustDb ExplosionProtectionDust { get; set; }
        /// <summary>
        /// Both derating curves use 3D points, unlike the 2D curves on brakes and gearboxes, and
        /// either curve may be null.
        /// </summary>
        public CurveDataDb<CurvePoint3DDb>? DeratingCurveTorque { get; set; }
        public CurveDataDb<CurvePoint3DDb>? DeratingCurveRotationSpeed { get; set; }
        public string? InternalMotorType { get; set; }
        public string? DeviceVersion { get; set; }
    }
}
