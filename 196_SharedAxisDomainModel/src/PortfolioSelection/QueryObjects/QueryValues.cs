/*
 * Two mutable criteria holders, one for frequency converter queries and one for motor queries,
 * each keeping Clone, Equals and GetHashCode over the same property list. Clone copies every
 * property by assignment, except the motor gearbox portfolio, which gets its own copy. Equality
 * compares each property in turn, and the hash is built from the same properties, so equal
 * instances hash alike. Because the hash follows mutable state, an instance changed after being
 * used as a dictionary key or set member can no longer be found. A new property must be added to
 * all three members together.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

using Siemens.Sizer.Significance;

namespace Shared.Axis.DomainModel.PortfolioSelection.QueryObjects
{
    #region FrequencyConverter
    /// <summary>
    /// Equal criteria give equal instances, so two queries built from the same selections can be
    /// treated as one in hash-based collections.
    /// </summary>
    public sealed class FrequencyConverterQueryValues : ICloneable<FrequencyConverterQueryValues>, IEquatable<FrequencyConverterQueryValues>
    {
        public TechnologyFieldbus FieldBus { get; set; }
        public PortfolioInstallation Installation { get; set; }
        public PortfolioFcMounting Mounting { get; set; }
        public TechnologyMotionControl MotionControl { get; set; }
        public TechnologyNumericalControlType NumericalControlType { get; set; }
        public TechnologyRegenerativeBrake RegenerativeBrake { get; set; }
        public TechnologySpeedControlMode SpeedControl { get; set; }
        public SafetyFunctions SafetyFunctions { get; set; }
        public SafetyActualValueSensing SafetyActualValueSensing { get; set; }
        public SILLevel SafetyIntegrityLevel { get; set; }
        /// <summary>
        /// These ints are not range-checked here; an unset one is zero, and zero still takes part
        /// in Equals and the hash like any other value.
        /// </summary>
        public int MainsPhases { get; set; }
        public int LowestSupplyVoltage { get; set; }
        public int AmbientTemperature { get; set; }
        public int InstallationAltitude { get; set; }
        public ProductCertificates Certificates { get; set; }

        /// <summary>
        /// Gets or sets the type of the drive.
        /// </summary>
        /// <value>
        /// The type of the drive.
        /// </value>
        public AxisDriveType AxisDriveType { get; set; }

        /// <summary>
        /// Compared with the string == operator, which is ordinal and case-sensitive, and null
        /// equals only null.
        /// </summary>
        public string LineModule { get; set; }

        /// <summary>
        /// A shallow member copy; sharing the LineModule string reference is harmless because
        /// strings are immutable.
        /// </summary>
        public FrequencyConverterQueryValues Clone()
            => new()
            {
                FieldBus = FieldBus,
                Installation = Installation,
                Mounting = Mounting,
                MotionControl = MotionControl,
                NumericalControlType = NumericalControlType,
                RegenerativeBrake = RegenerativeBrake,
                SpeedControl = SpeedControl,
                SafetyFunctions = SafetyFunctions,
                SafetyActualValueSensing = SafetyActualValueSensing,
                SafetyIntegrityLevel = SafetyIntegrityLevel,
                MainsPhases = MainsPhases,
                LowestSupplyVoltage = LowestSupplyVoltage,
                AmbientTemperature = AmbientTemperature,
                InstallationAltitude = InstallationAltitude,
                Certificates = Certificates,
                AxisDriveType = AxisDriveType,
                LineModule = LineModule
            };

        /// <summary>
        /// The as cast yields null for any other type, so the typed overload returns false; the
        /// class is sealed, so no subtype can break symmetry.
        /// </summary>
        public override bool Equals(object? obj) => Equals(obj as FrequencyConverterQueryValues);
        /// <summary>
        /// Must cover exactly the properties hashed in GetHashCode, or equal instances could hash
        /// differently.
        /// </summary>
        public bool Equals(FrequencyConverterQueryValues? other)
            => other is not null && FieldBus == other.FieldBus && Installation == other.Installation
                && Mounting == other.Mounting && MotionControl == other.MotionControl
                && NumericalControlType == other.NumericalControlType && RegenerativeBrake == other.RegenerativeBrake
                && SpeedControl == other.SpeedControl && SafetyFunctions == other.SafetyFunctions
                && SafetyActualValueSensing == other.SafetyActualValueSensing
                && SafetyIntegrityLevel == other.SafetyIntegrityLevel && MainsPhases == other.MainsPhases
                && LowestSupplyVoltage == other.LowestSupplyVoltage && AmbientTemperature == other.AmbientTemperature
                && InstallationAltitude == other.InstallationAltitude && Certificates == other.Certificates
                && AxisDriveType == other.AxisDriveType && LineModule == other.LineModule;

        public override int GetHashCode()
        {
            // HashCode.Combine accepts at most eight values, so the 17 properties are added one at
            // a time to the builder instead.
            var hashCode = new HashCode();
            hashCode.Add(FieldBus);
            hashCode.Add(Installation);
            hashCode.Add(Mounting);
            hashCode.Add(MotionControl);
            hashCode.Add(NumericalControlType);
            hashCode.Add(RegenerativeBrake);
            hashCode.Add(SpeedControl);
            hashCode.Add(SafetyFunctions);
            hashCode.Add(SafetyActualValueSensing);
            hashCode.Add(SafetyIntegrityLevel);
            hashCode.Add(MainsPhases);
            hashCode.Add(LowestSupplyVoltage);
            hashCode.Add(AmbientTemperature);
            hashCode.Add(InstallationAltitude);
            hashCode.Add(Certificates);
            hashCode.Add(AxisDriveType);
            hashCode.Add(LineModule);
            // HashCode is seeded per process, so this value must not be persisted or compared
            // across runs.
            return hashCode.ToHashCode();
        }
    }
    #endregion

    #region Motor
    /// <summary>
    /// Same pattern as the frequency converter criteria, over 15 properties, with two members
    /// handled specially in Clone and Equals.
    /// </summary>
    public sealed class MotorQueryValues : ICloneable<MotorQueryValues>, IEquatable<MotorQueryValues>
    {
        public MotorSolution MotorPortfolio { get; set; }
        /// <summary>
        /// The only reference-typed member that Clone deep-copies; a null value stays null in the
        /// copy.
        /// </summary>
        public GearboxPortfolio GearboxPortfolio { get; set; }
        public ExplosionProtectionGasPortfolio ExplosionProtectionGasPortfolio { get; set; }
        public ExplosionProtectionDustPortfolio ExplosionProtectionDustPortfolio { get; set; }
        public TechnologySpeedControlMode PortfolioSpeedControl { get; set; }
        public int AmbientTemperature4Motor { get; set; }
        public int InstallationAltitude4Motor { get; set; }
        public ProductCertificates Certificates { get; set; }
        public StandardSupplySystem SupplySystem { get; set; }
        public PortfolioInstallation Installation { get; set; }
        public PortfolioFcMounting Mounting { get; set; }
        /// <summary>
        /// Nullable, so null stands apart from any number, and Equals compares it through
        /// Compare.Double.IsEqual rather than ==.
        /// </summary>
        public int? CalculatedDcLinkVoltage { get; set; }
        public bool IsPartOfIntegrated { get; set; }

        public SafetyActualValueSensing SafetyActualValueSensing { get; set; }
        public SILLevel SafetyIntegrityLevel { get; set; }

        /// <summary>
        /// GearboxPortfolio?.Clone() gives the copy its own gearbox object, so later changes to one
        /// instance's gearbox do not reach the other; null propagates without a call.
        /// </summary>
        public MotorQueryValues Clone()
            => new()
            {
                MotorPortfolio = MotorPortfolio,
                GearboxPortfolio = GearboxPortfolio?.Clone(),
                ExplosionProtectionGasPortfolio = ExplosionProtectionGasPortfolio,
                ExplosionProtectionDustPortfolio = ExplosionProtectionDustPortfolio,
                PortfolioSpeedControl = PortfolioSpeedControl,
                AmbientTemperature4Motor = AmbientTemperature4Motor,
                InstallationAltitude4Motor = InstallationAltitude4Motor,
                Certificates = Certificates,
                SupplySystem = SupplySystem,
                Installation = Installation,
                Mounting = Mounting,
                CalculatedDcLinkVoltage = CalculatedDcLinkVoltage,
                IsPartOfIntegrated = IsPartOfIntegrated,
                SafetyActualValueSensing = SafetyActualValueSensing,
                SafetyIntegrityLevel = SafetyIntegrityLevel,
            };

        public override bool Equals(object? obj) => Equals(obj as MotorQueryValues);
        /// <summary>
        /// EqualityComparer&lt;GearboxPortfolio&gt;.Default treats two nulls as equal, one null as
        /// unequal, and otherwise defers to the gearbox's own Equals, so value equality here
        /// depends on that type.
        /// </summary>
        public bool Equals(MotorQueryValues? other)
            => other is not null && MotorPortfolio == other.MotorPortfolio
                && EqualityComparer<GearboxPortfolio>.Default.Equals(GearboxPortfolio, other.GearboxPortfolio)
                && ExplosionProtectionGasPortfolio == other.ExplosionProtectionGasPortfolio
                && ExplosionProtectionDustPortfolio == other.ExplosionProtectionDustPortfolio
                && PortfolioSpeedControl == other.PortfolioSpeedControl
                && AmbientTemperature4Motor == other.AmbientTemperature4Motor
                && InstallationAltitude4Motor == other.InstallationAltitude4Motor
                && Certificates == other.Certificates && SupplySystem == other.SupplySystem
                && Installation == other.Installation && Mounting == other.Mounting
                && Compare.Double.IsEqual(CalculatedDcLinkVoltage, other.CalculatedDcLinkVoltage)
                && IsPartOfIntegrated == other.IsPartOfIntegrated
                && SafetyActualValueSensing == other.SafetyActualValueSensing
                && SafetyIntegrityLevel == other.SafetyIntegrityLevel;

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(MotorPortfolio);
            // Hashes through the gearbox portfolio's own GetHashCode, so that type must hash equal
            // portfolios alike for this hash to agree with Equals.
            hashCode.Add(GearboxPortfolio);
            hashCode.Add(ExplosionProtectionGasPortfolio);
            hashCode.Add(ExplosionProtectionDustPortfolio);
            hashCode.Add(PortfolioSpeedControl);
            hashCode.Add(AmbientTemperature4Motor);
            hashCode.Add(InstallationAltitude4Motor);
            hashCode.Add(Certificates);
            hashCode.Add(SupplySystem);
            hashCode.Add(Installation);
            hashCode.Add(Mounting);
            // Adding a null int? contributes the same value as 0, so null and zero voltage can
            // share a hash, which is allowed because Equals still tells them apart.
            hashCode.Add(CalculatedDcLinkVoltage);
            hashCode.Add(IsPartOfIntegrated);
            hashCode.Add(SafetyActualValueSensing);
            hashCode.Add(SafetyIntegrityLevel);
            return hashCode.ToHashCode();
        }
    }
    #endregion
}
