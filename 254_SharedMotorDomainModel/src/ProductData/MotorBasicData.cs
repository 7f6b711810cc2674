/*
 * Holds a fixed set of motor data values in one immutable object and defines value equality over
 * all of them. The constructor copies each argument into a get-only property. Equals(object) first
 * filters out null, the same instance and a different runtime type. The protected Equals then runs
 * four block comparisons in order and stops at the first mismatch. SZDouble and double values go
 * through Compare.Double.IsEqual, while ints, enums, strings and other objects use exact equality.
 * GetHashCode folds every property into one int with a multiply-by-397-and-XOR chain.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Enums;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Motor.DomainModel.ProductData
{
    /// <summary>
    /// Every property is get-only and assigned only in the constructor, so an instance's equality
    /// and hash code stay fixed as long as the objects it references, such as the derating curves,
    /// do not change.
    /// </summary>
    public class MotorBasicData : EqualityComparerBase<MotorBasicData>
    {
        public int SeriesId { get; }
        public string SeriesName { get; }
        public MotorTechnology MotorTechnology { get; }
        public CurrentCalculationMethod CurrentCalculationMethod { get; }
        public Type Type { get; }
        public CoolingMethod CoolingMethod { get; }
        /// <summary>
        /// Nullable: null and a set value compare unequal in Block1Equals, and null contributes 0
        /// to the hash.
        /// </summary>
        public TemperatureClass? TemperatureClass { get; }
        public SZDouble ShaftHeight { get; }
        /// <summary>
        /// Stored alongside the numeric ShaftHeight, and equality requires both to match, so equal
        /// heights with different text make two records unequal.
        /// </summary>
        public string ShaftHeightString { get; }
        public int NumberOfPoles { get; }
        public SZDouble MotorInertia { get; }
        public SZDouble ThermalTimeConstant { get; }
        /// <summary>
        /// A plain double, unlike its neighbours, yet Block2Equals still compares it with
        /// Compare.Double.IsEqual rather than ==.
        /// </summary>
        public double ThermalTimeConstantFactor { get; }
        /// <summary>
        /// The nullable SZDouble values from here through IronPowerLoss are optional; equality
        /// passes them as they are to Compare.Double.IsEqual.
        /// </summary>
        public SZDouble? WindingTimeConstant { get; }
        public SZDouble? WindingTempErrorLimit { get; }
        public SZDouble? VoltageConstant { get; }
        public SZDouble? StrandResistanceCold { get; }
        public SZDouble? RotatingFieldInductanceTransverse { get; }
        public SZDouble? RotatingFieldInductanceLongitudinal { get; }
        public SZDouble? InductanceOfSeriesReactor { get; }
        public SZDouble? IronPowerLoss { get; }
        public InertiaClass InertiaClass { get; }
        public Brake Brake { get; }
        public SZDouble MaxAltitude { get; }
        public SZDouble MaxAmbientTemperature { get; }
        public SZDouble? CoolantTempRated { get; }
        public ExplosionProtectionGas ExplosionProtectionGas { get; }
        public ExplosionProtectionDust ExplosionProtectionDust { get; }
        /// <summary>
        /// Reference-typed curves are compared through static object.Equals, so two null curves are
        /// equal, and otherwise the curve type's own Equals decides.
        /// </summary>
        public CurveData3D DeratingCurveTorque { get; }
        public CurveData3D DeratingCurveRotationSpeed { get; }
        public DeratingType DeratingType { get; }
        public bool IsPauseReduced { get; }
        public string InternalMotorType { get; }
        public string DeviceVersion { get; }
        public ProductCertificates ProductCertificates { get; }
        /// <summary>
        /// Takes one argument per property in declaration order; reference arguments such as
        /// strings and curves are stored as the same instances the caller passed.
        /// </summary>
        public MotorBasicData(
            int seriesId,
            string seriesName,
            MotorTechnology motorTechnology,
            CurrentCalculationMethod currentCalculationMethod,
            Type type,
            CoolingMethod coolingMethod,
            TemperatureClass? temperatureClass,
            SZDouble shaftHeight,
            string shaftHeightString,
            int numberOfPoles,
            SZDouble motorInertia,
            SZDouble thermalTimeConstant,
            double thermalTimeConstantFactor,
            SZDouble? windingTimeConstant,
            SZDouble? windingTempErrorLimit,
            SZDouble? voltageConstant,
            SZDouble? strandResistanceCold,
            SZDouble? rotatingFieldInductanceTransverse,
            SZDouble? rotatingFieldInductanceLongitudinal,
            SZDouble? inductanceOfSeriesReactor,
            SZDouble? ironPowerLoss,
            InertiaClass inertiaClass,
            Brake brake,
            SZDouble maxAltitude,
            SZDouble maxAmbientTemperature,
            SZDouble? coolantTempRated,
            ExplosionProtectionGas explosionProtectionGas,
            ExplosionProtectionDust explosionProtectionDust,
            CurveData3D deratingCurveTorque,
            CurveData3D deratingCurveRotationSpeed,
            DeratingType deratingType,
            bool isPauseReduced,
            string internalMotorType,
            string deviceVersion,
            ProductCertificates productCertificates)
        {
            // No argument is checked, so a null SeriesName, string or curve is stored as given and
            // later handled by the null-aware equality and hash code.
            this.SeriesId = seriesId;
            this.SeriesName = seriesName;
            this.MotorTechnology = motorTechnology;
            this.CurrentCalculationMethod = currentCalculationMethod;
            this.Type = type;
            this.CoolingMethod = coolingMethod;
            this.TemperatureClass = temperatureClass;
            this.ShaftHeight = shaftHeight;
            this.ShaftHeightString = shaftHeightString;
            this.NumberOfPoles = numberOfPoles;
            this.MotorInertia = motorInertia;
            this.ThermalTimeConstant = thermalTimeConstant;
            this.ThermalTimeConstantFactor = thermalTimeConstantFactor;
            this.WindingTimeConstant = windingTimeConstant;
            this.WindingTempErrorLimit = windingTempErrorLimit;
            this.VoltageConstant = voltageConstant;
            this.StrandResistanceCold = strandResistanceCold;
            this.RotatingFieldInductanceTransverse = rotatingFieldInductanceTransverse;
            this.RotatingFieldInductanceLongitudinal = rotatingFieldInductanceLongitudinal;
            this.InductanceOfSeriesReactor = inductanceOfSeriesReactor;
            this.IronPowerLoss = ironPowerLoss;
            this.InertiaClass = inertiaClass;
            this.Brake = brake;
            this.MaxAltitude = maxAltitude;
            this.MaxAmbientTemperature = maxAmbientTemperature;
            this.CoolantTempRated = coolantTempRated;
            this.ExplosionProtectionGas = explosionProtectionGas;
            this.ExplosionProtectionDust = explosionProtectionDust;
            this.DeratingCurveTorque = deratingCurveTorque;
            this.DeratingCurveRotationSpeed = deratingCurveRotationSpeed;
            this.DeratingType = deratingType;
            this.IsPauseReduced = isPauseReduced;
            this.InternalMotorType = internalMotorType;
            this.DeviceVersion = deviceVersion;
            this.ProductCertificates = productCertificates;
        }

        /// <summary>
        /// Precondition: other is not null, because the block methods read its properties directly;
        /// Equals(object) guarantees this before calling, and derived classes that call it must do
        /// the same.
        /// </summary>
        protected bool Equals(MotorBasicData other)
        {
            if(ReferenceEquals(this, other))
            {
                return true;
            }

            // The blocks run in this order and return at the first false, so int and string fields
            // such as SeriesId and SeriesName can reject a mismatch before any
            // Compare.Double.IsEqual call runs.
            if(!this.Block1Equals(other)) { return false; }
            if(!this.Block2Equals(other)) { return false; }
            if(!this.Block3Equals(other)) { return false; }
            if(!this.Block4Equals(other)) { return false; }
            return true;
        }

        private bool Block4Equals(MotorBasicData other)
        {
            // Two-argument Equals calls resolve to static object.Equals, which treats two nulls as
            // equal, one null as unequal, and otherwise defers to the first value's Equals.
            if(!Equals(this.DeratingCurveRotationSpeed, other.DeratingCurveRotationSpeed)) { return false; }
            if(this.DeratingType != other.DeratingType) { return false; }
            if(!Equals(this.IsPauseReduced, other.IsPauseReduced)) { return false; }
            // string.Equals is ordinal and case-sensitive, and two null strings count as equal.
            if(!string.Equals(this.InternalMotorType, other.InternalMotorType)) { return false; }
            if(!string.Equals(this.DeviceVersion, other.DeviceVersion)) { return false; }
            if(!Equals(this.ProductCertificates, other.ProductCertificates)) { return false; }
            return true;
        }

        /// <summary>
        /// Holds the enum, limit and protection fields plus the torque derating curve; the
        /// rotation-speed curve is checked later in Block4Equals.
        /// </summary>
        private bool Block3Equals(MotorBasicData other)
        {
            if(!Equals(this.InertiaClass, other.InertiaClass)) { return false; }
            if(!Equals(this.Brake, other.Brake)) { return false; }
            // Every SZDouble here, including the nullable CoolantTempRated, goes through
            // Compare.Double.IsEqual instead of ==.
            if(!Compare.Double.IsEqual(this.MaxAltitude, other.MaxAltitude)) { return false; }
            if(!Compare.Double.IsEqual(this.MaxAmbientTemperature, other.MaxAmbientTemperature)) { return false; }
            if(!Compare.Double.IsEqual(this.CoolantTempRated, other.CoolantTempRated)) { return false; }
            if(!Equals(this.ExplosionProtectionGas, other.ExplosionProtectionGas)) { return false; }
            if(!Equals(this.ExplosionProtectionDust, other.ExplosionProtectionDust)) { return false; }
            if(!Equals(this.DeratingCurveTorque, other.DeratingCurveTorque)) { return false; }
            return true;
        }

        /// <summary>
        /// All numeric: the three non-nullable values first, then the optional electrical values,
        /// each through Compare.Double.IsEqual.
        /// </summary>
        private bool Block2Equals(MotorBasicData other)
        {
            if(!Compare.Double.IsEqual(this.MotorInertia, other.MotorInertia)) { return false; }
            if(!Compare.Double.IsEqual(this.ThermalTimeConstant, other.ThermalTimeConstant)) { return false; }
            if(!Compare.Double.IsEqual(this.ThermalTimeConstantFactor, other.ThermalTimeConstantFactor)) { return false; }
            if(!Compare.Double.IsEqual(this.WindingTimeConstant, other.WindingTimeConstant)){ return false; }
            if(!Compare.Double.IsEqual(this.WindingTempErrorLimit, other.WindingTempErrorLimit)) { return false; }
            if(!Compare.Double.IsEqual(this.VoltageConstant, other.VoltageConstant)) { return false; }
            if(!Compare.Double.IsEqual(this.StrandResistanceCold, other.StrandResistanceCold)) { return false; }
            if(!Compare.Double.IsEqual(this.RotatingFieldInductanceTransverse, other.RotatingFieldInductanceTransverse)) { return false; }
            if(!Compare.Double.IsEqual(this.RotatingFieldInductanceLongitudinal, other.RotatingFieldInductanceLongitudinal)) { return false; }
            if(!Compare.Double.IsEqual(this.InductanceOfSeriesReactor, other.InductanceOfSeriesReactor)) { return false; }
            if(!Compare.Double.IsEqual(this.IronPowerLoss, other.IronPowerLoss)) { return false; }
            return true;
        }

        /// <summary>
        /// Checks the series, classification and shaft fields; TemperatureClass is checked before
        /// CoolingMethod, the reverse of their declaration order, which does not change the result.
        /// </summary>
        private bool Block1Equals(MotorBasicData other)
        {
            if(!Equals(this.SeriesId, other.SeriesId)) { return false; }
            if(!string.Equals(this.SeriesName, other.SeriesName)) { return false; }
            if(!Equals(this.MotorTechnology, other.MotorTechnology)) { return false; }
            if(!Equals(this.CurrentCalculationMethod, other.CurrentCalculationMethod)) { return false; }
            if(!Equals(this.Type, other.Type)) { return false; }
            // Nullable enum compared through object.Equals: two nulls are equal, and a null
            // against a value is not.
            if(!Equals(this.TemperatureClass, other.TemperatureClass)) { return false; }
            if(!Equals(this.CoolingMethod, other.CoolingMethod)) { return false; }
            if(!Compare.Double.IsEqual(this.ShaftHeight, other.ShaftHeight)) { return false; }
            if(!string.Equals(this.ShaftHeightString, other.ShaftHeightString)) { return false; }
            if(!Equals(this.NumberOfPoles, other.NumberOfPoles)) { return false; }
            return true;
        }

        public override bool Equals(object? obj)
        {
            if(ReferenceEquals(null, obj))
            {
                return false;
            }

            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact runtime-type match, so a derived-class instance never equals a
            // plain MotorBasicData even with identical values, and a.Equals(b) gives the same
            // answer as b.Equals(a).
            if(obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast cannot fail because the runtime types matched above.
            return this.Equals((MotorBasicData)obj);
        }

        /// <summary>
        /// Starts from SeriesId and, for each property in turn, multiplies by 397 and XORs in the
        /// next value; overflow wraps in the default unchecked context. Example: SeriesId 5 with a
        /// null SeriesName gives 5*397 ^ 0 = 1985; a MotorTechnology of 2 then gives 1985*397 ^ 2 =
        /// 788045 ^ 2 = 788047.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = this.SeriesId;
            // A null string contributes 0 instead of throwing, the same convention that
            // ShaftHeightString, InternalMotorType and DeviceVersion follow below.
            hashCode = (hashCode * 397) ^ (this.SeriesName != null ? this.SeriesName.GetHashCode() : 0);
            // Enums contribute their underlying integer value through the cast.
            hashCode = (hashCode * 397) ^ (int)this.MotorTechnology;
            hashCode = (hashCode * 397) ^ (int)this.CurrentCalculationMethod;
            hashCode = (hashCode * 397) ^ (int)this.Type;
            hashCode = (hashCode * 397) ^ (int)this.CoolingMethod;
            // A missing temperature class contributes 0, the same as a value whose underlying
            // integer is 0, which only adds a possible collision and keeps equal objects hashing
            // equally.
            hashCode = (hashCode * 397) ^ (this.TemperatureClass.HasValue ? (int)this.TemperatureClass.Value : 0);
            hashCode = (hashCode * 397) ^ this.ShaftHeight.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.ShaftHeightString != null ? this.ShaftHeightString.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ this.NumberOfPoles;
            hashCode = (hashCode * 397) ^ this.MotorInertia.GetHashCode();
            hashCode = (hashCode * 397) ^ this.ThermalTimeConstant.GetHashCode();
            hashCode = (hashCode * 397) ^ this.ThermalTimeConstantFactor.GetHashCode();
            // ?. with ?? 0 makes a missing optional value add 0 to the chain, as CoolantTempRated
            // does below.
            hashCode = (hashCode * 397) ^ (this.WindingTimeConstant?.GetHashCode() ?? 0);
            hashCode = (hashCode * 397) ^ (this.WindingTempErrorLimit?.GetHashCode() ?? 0);
            hashCode = (hashCode * 397) ^ this.VoltageConstant.GetHashCode();
            hashCode = (hashCode * 397) ^ this.StrandResistanceCold.GetHashCode();
            // These four optional values use an explicit null test instead of ?., with the same
            // result of 0 for null.
            hashCode = (hashCode * 397) ^ (this.RotatingFieldInductanceTransverse == null ? 0 : this.RotatingFieldInductanceTransverse.GetHashCode());
            hashCode = (hashCode * 397) ^ (this.RotatingFieldInductanceLongitudinal == null ? 0 : this.RotatingFieldInductanceLongitudinal.GetHashCode());
            hashCode = (hashCode * 397) ^ (this.InductanceOfSeriesReactor == null ? 0 : this.InductanceOfSeriesReactor.GetHashCode());
            hashCode = (hashCode * 397) ^ (this.IronPowerLoss == null ? 0 : this.IronPowerLoss.GetHashCode());
            hashCode = (hashCode * 397) ^ (int)this.InertiaClass;
            hashCode = (hashCode * 397) ^ (int)this.Brake;
            hashCode = (hashCode * 397) ^ this.MaxAltitude.GetHashCode();
            hashCode = (hashCode * 397) ^ this.MaxAmbientTemperature.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.CoolantTempRated?.GetHashCode() ?? 0);
            hashCode = (hashCode * 397) ^ (int)this.ExplosionProtectionGas;
            hashCode = (hashCode * 397) ^ (int)this.ExplosionProtectionDust;
            // Curves contribute their own GetHashCode, or 0 when null, matching the null handling
            // of object.Equals in the block checks.
            hashCode = (hashCode * 397) ^ (this.DeratingCurveTorque != null ? this.DeratingCurveTorque.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.DeratingCurveRotationSpeed != null ? this.DeratingCurveRotationSpeed.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (int)this.DeratingType;
            // Boolean.GetHashCode yields 1 for true and 0 for false, so this step only toggles the
            // lowest bit.
            hashCode = (hashCode * 397) ^ this.IsPauseReduced.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.InternalMotorType != null ? this.InternalMotorType.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.DeviceVersion != null ? this.DeviceVersion.GetHashCode() : 0);
            // ProductCertificates is the last property folded in; any new property must be added
            // both here and to one of the block methods, or equal objects could hash differently
            // or differing objects compare equal.
            hashCode = (hashCode * 397) ^ (int)this.ProductCertificates;
            return hashCode;
        }
    }
}
