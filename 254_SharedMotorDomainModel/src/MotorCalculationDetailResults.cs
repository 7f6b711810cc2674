/*
 * Immutable value holders for motor sizing results: adjusted curve accessors with derated torques,
 * adjusted motor ratings, print-oriented rating values, and a detail result that bundles load
 * currents, load limits and curve information. Each class takes every value in its constructor and
 * exposes it through get-only properties. Each also overrides Equals and GetHashCode, so instances
 * compare by content. Nesting ties them together: MotorDataAdjusted holds a MotorCurvesAdjusted
 * and MotorData4Print holds a MotorDataAdjusted4Print, so comparing an outer object descends into
 * the inner one's Equals. Numeric members are compared through the imported Compare.Double helper,
 * and reference-type members through EqualityComparer<T>.Default.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// The class MotorCurvesAdjusted holds all curves that are adjusted to motor and application.
    /// </summary>
    public class MotorCurvesAdjusted : EqualityComparerBase<MotorCurvesAdjusted>
    {
        /// <summary>
        /// Stores the six curve accessors and three scalar values exactly as passed, with no
        /// validation. Null accessors are accepted. Only the references are assigned, so the
        /// instance shares the accessor objects the caller holds.
        /// </summary>
        public MotorCurvesAdjusted(ICurve2DAccessor continuousCurveAccessor, ICurve2DAccessor maxCurveAccessor, ICurve2DAccessor voltageLimitCurveAccessor, ICurve2DAccessor voltageLimitCurveWithoutSpeedLimitAccessor
            , ICurve2DAccessor maxCurveWithStfAccessor, ICurve2DAccessor voltageLimitCurveWithStfAccessor, double correctionFactorHorizontal4ContinuousCurve, double maxTorqueFromContinuousCharacteristicCurveDerated, double ratedTorqueFromContinuousCharacteristicCurveDerated)
        {
            // The properties are get-only, so these assignments fix the instance's state for its
            // whole lifetime.
            ContinuousCurveAccessor = continuousCurveAccessor;
            MaxCurveAccessor = maxCurveAccessor;
            VoltageLimitCurveAccessor = voltageLimitCurveAccessor;
            VoltageLimitCurveWithoutSpeedLimitAccessor = voltageLimitCurveWithoutSpeedLimitAccessor;
            MaxCurveWithStfAccessor = maxCurveWithStfAccessor;
            VoltageLimitCurveWithStfAccessor = voltageLimitCurveWithStfAccessor;
            CorrectionFactorHorizontal4ContinuousCurve = correctionFactorHorizontal4ContinuousCurve;
            MaxTorqueFromContinuousCharacteristicCurveDerated = maxTorqueFromContinuousCharacteristicCurveDerated;
            RatedTorqueFromContinuousCharacteristicCurveDerated = ratedTorqueFromContinuousCharacteristicCurveDerated;
        }

        /// <summary>
        /// Characteristic curve of motor depending on utilization.
        /// </summary>
        public ICurve2DAccessor ContinuousCurveAccessor { get; }

        /// <summary>
        /// Speed torque curve that is determined by torque limits of motor.
        /// </summary>
        public ICurve2DAccessor MaxCurveAccessor { get; }

        /// <summary>
        /// Voltage limit curve.
        /// </summary>
        public ICurve2DAccessor VoltageLimitCurveAccessor { get; }

        /// <summary>
        /// Voltage limit curve without speed limit.
        /// </summary>
        public ICurve2DAccessor VoltageLimitCurveWithoutSpeedLimitAccessor { get; }

        /// <summary>
        /// Speed torque curve that is determined by torque limits of motor considering static torque factor.
        /// </summary>
        public ICurve2DAccessor MaxCurveWithStfAccessor { get; }

        /// <summary>
        /// Voltage limit curve considering static torque factor.
        /// </summary>
        public ICurve2DAccessor VoltageLimitCurveWithStfAccessor { get; }

        /// <summary>
        /// Correction factor for horizontal from Continuous characteristic Curve derated.
        /// </summary>
        public double CorrectionFactorHorizontal4ContinuousCurve { get; }

        /// <summary>
        /// MaxTorqueFromContinuousCharacteristicCurveDerated.
        /// </summary>
        public double MaxTorqueFromContinuousCharacteristicCurveDerated { get; }

        /// <summary>
        /// RatedTorqueFromContinuousCharacteristicCurveDerated.
        /// </summary>
        public double RatedTorqueFromContinuousCharacteristicCurveDerated { get; }

        /// <summary>
        /// Compares instance with other object and returns true if equal
        /// </summary>        
        /// <param name="obj">other object</param>
        /// <returns>flag</returns>
        public override bool Equals(object obj)
        {
            // Returns true without inspecting any member when this == obj holds, the usual case of
            // an instance compared with itself.
            if (this == obj)
            {
                return true;
            }

            // The as-cast yields null both for a null argument and for an object of any other
            // type, so both cases end in false below.
            MotorCurvesAdjusted convertedObj = obj as MotorCurvesAdjusted;
            if (convertedObj == null)
            {
                return false;
            }

            // EqualityComparer<ICurve2DAccessor>.Default treats two null accessors as equal and a
            // null against a non-null one as unequal. For two non-null accessors it defers to the
            // accessor's own equality, which is reference identity unless the accessor type
            // overrides it. The six curve checks run in declaration order, and the first mismatch
            // ends the method.
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinuousCurveAccessor, convertedObj.ContinuousCurveAccessor))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxCurveAccessor, convertedObj.MaxCurveAccessor))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(VoltageLimitCurveAccessor, convertedObj.VoltageLimitCurveAccessor))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(VoltageLimitCurveWithoutSpeedLimitAccessor, convertedObj.VoltageLimitCurveWithoutSpeedLimitAccessor))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxCurveWithStfAccessor, convertedObj.MaxCurveWithStfAccessor))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(VoltageLimitCurveWithStfAccessor, convertedObj.VoltageLimitCurveWithStfAccessor))
            {
                return false;
            }

            // Double is the alias imported at the top for the Compare.Double helper, not
            // System.Double. The three scalar values therefore go through Double.IsEqual rather
            // than the == operator.
            if (!Double.IsEqual(CorrectionFactorHorizontal4ContinuousCurve, convertedObj.CorrectionFactorHorizontal4ContinuousCurve))
            {
                return false;
            }

            if (!Double.IsEqual(MaxTorqueFromContinuousCharacteristicCurveDerated, convertedObj.MaxTorqueFromContinuousCharacteristicCurveDerated))
            {
                return false;
            }

            if (!Double.IsEqual(RatedTorqueFromContinuousCharacteristicCurveDerated, convertedObj.RatedTorqueFromContinuousCharacteristicCurveDerated))
            {
                return false;
            }

            // Reached only when all nine members have matched.
            return true;
        }

        /// <summary>
        /// Creates hash code of instance.
        /// </summary>        
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // System.HashCode mixes values in the order they are added, so the sequence of Add
            // calls must stay fixed. HashCode.Add accepts a null accessor and gives it a fixed
            // contribution instead of throwing.
            HashCode hashCode = new HashCode();

            // Accessors contribute their own GetHashCode, the same members Equals checks through
            // EqualityComparer<ICurve2DAccessor>.Default. Equal accessors therefore agree here as
            // long as the accessor type keeps its Equals and GetHashCode consistent.
            hashCode.Add(ContinuousCurveAccessor);
            hashCode.Add(MaxCurveAccessor);
            hashCode.Add(VoltageLimitCurveAccessor);
            hashCode.Add(VoltageLimitCurveWithoutSpeedLimitAccessor);
            hashCode.Add(MaxCurveWithStfAccessor);
            hashCode.Add(VoltageLimitCurveWithStfAccessor);
            hashCode.Add(CorrectionFactorHorizontal4ContinuousCurve);
            hashCode.Add(MaxTorqueFromContinuousCharacteristicCurveDerated);
            hashCode.Add(RatedTorqueFromContinuousCharacteristicCurveDerated);

            return hashCode.ToHashCode();
        }
    }

    /// <summary>
    /// Information for motor.
    /// </summary>
    public class MotorData4Print : EqualityComparerBase<MotorData4Print>
    {
        /// <summary>
        /// MotorDataAdjusted4Print
        /// </summary>
        public MotorDataAdjusted4Print MotorDataAdjusted4Print { get; }

        /// <summary>
        /// MaxSpeedInverter
        /// </summary>
        public SZDouble? MaxSpeedInverter { get; }

        /// <summary>
        /// Pairs the print-oriented rating values with the inverter speed limit. Either argument
        /// may be null and is stored unchanged.
        /// </summary>
        public MotorData4Print(MotorDataAdjusted4Print motorDataAdjusted4Print, SZDouble? maxSpeedInverter)
        {
            this.MotorDataAdjusted4Print = motorDataAdjusted4Print;
            this.MaxSpeedInverter = maxSpeedInverter;
        }

        /// <summary>
        /// Compares instance with other object and returns true if equal
        /// </summary>        
        /// <param name="obj">other object</param>
        /// <returns>flag</returns>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            // Same pattern as above: a null argument or an object of another type becomes null
            // here and returns false.
            MotorData4Print convertedObj = obj as MotorData4Print;
            if (convertedObj == null)
            {
                return false;
            }

            // Delegates to the equality of MotorDataAdjusted4Print, so two print records match
            // only when all six of its nullable rating values match. Two null references count as
            // equal.
            if (!EqualityComparer<MotorDataAdjusted4Print>.Default.Equals(this.MotorDataAdjusted4Print, convertedObj.MotorDataAdjusted4Print))
            {
                return false;
            }

            // MaxSpeedInverter is an SZDouble? and goes to the Double.IsEqual overload for that
            // type, like the SZDouble? members of the other classes in this file.
            if (!Double.IsEqual(this.MaxSpeedInverter, convertedObj.MaxSpeedInverter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates hash code of instance.
        /// </summary>        
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Both members are hashed in the order Equals compares them, and HashCode.Add accepts
            // a null for either.
            HashCode hashCode = new HashCode();
            hashCode.Add(this.MotorDataAdjusted4Print);
            hashCode.Add(this.MaxSpeedInverter);
            return hashCode.ToHashCode();
        }
    }

    /// <summary>
    /// Information for motor.
    /// </summary>
    public class MotorDataAdjusted : EqualityComparerBase<MotorDataAdjusted>
    {
        /// <summary>
        /// Takes thirteen values: three SZDouble limits (only MaxSpeedWithVpm is non-nullable),
        /// nine plain or nullable doubles, and one MotorCurvesAdjusted. Nothing is checked or
        /// computed here; each argument is stored as given.
        /// </summary>
        public MotorDataAdjusted(SZDouble maxSpeedWithVpm, SZDouble? maxSpeedWithoutVpm, SZDouble? maxTorque,
            double ratedSpeedAdjusted, double ratedCurrentAdjusted, double maxCurrentAdjusted,
            double? effectiveMagnetisingCurrentAdjusted, double? interpolationCurrent1, double? interpolationCurrent2,
            double ratedPowerAdjusted, double ratedTorqueFromCatalogDerated, double? thermalStaticTorqueDerated,
            MotorCurvesAdjusted motorCurvesAdjusted)
        {
            MaxSpeedWithVpm = maxSpeedWithVpm;
            MaxSpeedWithoutVpm = maxSpeedWithoutVpm;
            MaxTorque = maxTorque;
            RatedSpeedAdjusted = ratedSpeedAdjusted;
            RatedCurrentAdjusted = ratedCurrentAdjusted;
            MaxCurrentAdjusted = maxCurrentAdjusted;
            EffectiveMagnetisingCurrentAdjusted = effectiveMagnetisingCurrentAdjusted;
            InterpolationCurrent1 = interpolationCurrent1;
            InterpolationCurrent2 = interpolationCurrent2;
            RatedPowerAdjusted = ratedPowerAdjusted;
            RatedTorqueFromCatalogDerated = ratedTorqueFromCatalogDerated;
            ThermalStaticTorqueDerated = thermalStaticTorqueDerated;
            MotorCurvesAdjusted = motorCurvesAdjusted;
        }

        /// <summary>
        /// Maximum speed with Vpm
        /// </summary>
        public SZDouble MaxSpeedWithVpm { get; }

        /// <summary>
        /// Maximum speed without Vpm
        /// </summary>
        public SZDouble? MaxSpeedWithoutVpm { get; }

        /// <summary>
        /// Maximum torque
        /// </summary>
        public SZDouble? MaxTorque { get; }

        /// <summary>
        /// Rated speed adjusted
        /// </summary>
        public double RatedSpeedAdjusted { get; }

        /// <summary>
        /// Rated current adjusted
        /// </summary>
        public double RatedCurrentAdjusted { get; }

        /// <summary>
        /// Maximum current adjusted
        /// </summary>
        public double MaxCurrentAdjusted { get; }

        /// <summary>
        /// Effective magnetising current adjusted
        /// </summary>
        public double? EffectiveMagnetisingCurrentAdjusted { get; }

        /// <summary>
        /// Interpolation current 1
        /// </summary>
        public double? InterpolationCurrent1 { get; }

        /// <summary>
        /// Interpolation current 2
        /// </summary>
        public double? InterpolationCurrent2 { get; }

        /// <summary>
        /// Rated power adjusted
        /// </summary>
        public double RatedPowerAdjusted { get; }

        /// <summary>
        /// Rated torque from catalog derated
        /// </summary>
        public double RatedTorqueFromCatalogDerated { get; }

        /// <summary>
        /// Thermal static torque derated
        /// </summary>
        public double? ThermalStaticTorqueDerated { get; }

        /// <summary>
        /// MotorCurvesAdjusted
        /// </summary>
        public MotorCurvesAdjusted MotorCurvesAdjusted { get; }

        /// <summary>
        /// Compares instance with other object and returns true if equal
        /// </summary>        
        /// <param name="obj">other object</param>
        /// <returns>flag</returns>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            MotorDataAdjusted convertedObj = obj as MotorDataAdjusted;
            if (convertedObj == null)
            {
                return false;
            }

            // Each numeric member goes to the Compare.Double overload that matches its static
            // type: SZDouble, SZDouble?, double or double?. The checks run in constructor order
            // and stop at the first mismatch.
            if (!Double.IsEqual(this.MaxSpeedWithVpm, convertedObj.MaxSpeedWithVpm))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxSpeedWithoutVpm, convertedObj.MaxSpeedWithoutVpm))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxTorque, convertedObj.MaxTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedSpeedAdjusted, convertedObj.RatedSpeedAdjusted))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedCurrentAdjusted, convertedObj.RatedCurrentAdjusted))
            {
                return false;
            }
            if (!Double.IsEqual(this.MaxCurrentAdjusted, convertedObj.MaxCurrentAdjusted))
            {
                return false;
            }

            if (!Double.IsEqual(this.EffectiveMagnetisingCurrentAdjusted, convertedObj.EffectiveMagnetisingCurrentAdjusted))
            {
                return false;
            }

            // The two interpolation currents are the only members here compared with
            // Double.IsNullableEqual. The other nullable doubles,
            // EffectiveMagnetisingCurrentAdjusted and ThermalStaticTorqueDerated, go through
            // Double.IsEqual.
            if (!Double.IsNullableEqual(this.InterpolationCurrent1, convertedObj.InterpolationCurrent1))
            {
                return false;
            }

            if (!Double.IsNullableEqual(this.InterpolationCurrent2, convertedObj.InterpolationCurrent2))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedPowerAdjusted, convertedObj.RatedPowerAdjusted))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedTorqueFromCatalogDerated, convertedObj.RatedTorqueFromCatalogDerated))
            {
                return false;
            }

            if (!Double.IsEqual(this.ThermalStaticTorqueDerated, convertedObj.ThermalStaticTorqueDerated))
            {
                return false;
            }

            // Recurses into the member-by-member comparison of MotorCurvesAdjusted. Two adjusted
            // data sets with identical ratings still differ if any curve accessor or derated
            // torque differs, while two null curve sets compare equal.
            if (!EqualityComparer<MotorCurvesAdjusted>.Default.Equals(this.MotorCurvesAdjusted, convertedObj.MotorCurvesAdjusted))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates hash code of instance.
        /// </summary>        
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // All thirteen members are hashed in the order Equals checks them. The nested
            // MotorCurvesAdjusted contributes its own combined hash of its nine members.
            HashCode hashCode = new HashCode();

            hashCode.Add(this.MaxSpeedWithVpm);
            hashCode.Add(this.MaxSpeedWithoutVpm);
            hashCode.Add(this.MaxTorque);
            hashCode.Add(this.RatedSpeedAdjusted);
            hashCode.Add(this.RatedCurrentAdjusted);
            hashCode.Add(this.MaxCurrentAdjusted);
            hashCode.Add(this.EffectiveMagnetisingCurrentAdjusted);
            hashCode.Add(this.InterpolationCurrent1);
            hashCode.Add(this.InterpolationCurrent2);
            hashCode.Add(this.RatedPowerAdjusted);
            hashCode.Add(this.RatedTorqueFromCatalogDerated);
            hashCode.Add(this.ThermalStaticTorqueDerated);
            hashCode.Add(this.MotorCurvesAdjusted);

            return hashCode.ToHashCode();
        }
    }

    /// <summary>
    /// MotorDataAdjusted4Print.
    /// </summary>
    public class MotorDataAdjusted4Print : EqualityComparerBase<MotorDataAdjusted4Print>
    {
        /// <summary>
        /// Stores six nullable SZDouble rating values unchanged, without validation.
        /// </summary>
        public MotorDataAdjusted4Print(SZDouble? staticTorque_M_0, SZDouble? stallCurrent_I_0, 
            SZDouble? ratedPower_P_Rated, SZDouble? ratedSpeed_n_rated, SZDouble? ratedTorque_M_rated, SZDouble? ratedCurrent_I_rated)
        {
            StaticTorque_M_0 = staticTorque_M_0;
            StallCurrent_I_0 = stallCurrent_I_0;
            // The parameter ratedPower_P_Rated feeds the property RatedPower_P_rated. It is the
            // only pair here whose suffix differs in letter case.
            RatedPower_P_rated = ratedPower_P_Rated;
            RatedSpeed_n_rated = ratedSpeed_n_rated;
            RatedTorque_M_rated = ratedTorque_M_rated;
            RatedCurrent_I_rated = ratedCurrent_I_rated;
        }

        /// <summary>
        /// Like the five properties below, this is get-only and nullable, so null is a valid
        /// permanent state when the constructor received null.
        /// </summary>
        public SZDouble? StaticTorque_M_0  { get; }

        public SZDouble? StallCurrent_I_0 { get;}

        public SZDouble? RatedPower_P_rated { get; }

        public SZDouble? RatedSpeed_n_rated { get; }

        public SZDouble? RatedTorque_M_rated { get; }

        public SZDouble? RatedCurrent_I_rated { get; }

        /// <summary>
        /// Compares instance with other object and returns true if equal
        /// </summary>        
        /// <param name="obj">other object</param>
        /// <returns>flag</returns>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            MotorDataAdjusted4Print convertedObj = obj as MotorDataAdjusted4Print;
            if (convertedObj == null)
            {
                return false;
            }

            // All six values use the Double.IsEqual overload for SZDouble? and are checked in
            // constructor order; the first mismatch returns false.
            if (!Double.IsEqual(this.StaticTorque_M_0, convertedObj.StaticTorque_M_0))
            {
                return false;
            }

            if (!Double.IsEqual(this.StallCurrent_I_0, convertedObj.StallCurrent_I_0))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedPower_P_rated, convertedObj.RatedPower_P_rated))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedSpeed_n_rated, convertedObj.RatedSpeed_n_rated))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedTorque_M_rated, convertedObj.RatedTorque_M_rated))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedCurrent_I_rated, convertedObj.RatedCurrent_I_rated))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates hash code of instance.
        /// </summary>        
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Hashed in the same order as the constructor assigns and Equals compares them.
            HashCode hashCode = new HashCode();

            hashCode.Add(this.StaticTorque_M_0);
            hashCode.Add(this.StallCurrent_I_0);
            hashCode.Add(this.RatedPower_P_rated);
            hashCode.Add(this.RatedSpeed_n_rated);
            hashCode.Add(this.RatedTorque_M_rated);
            hashCode.Add(this.RatedCurrent_I_rated);

            return hashCode.ToHashCode();
        }
    }

    /// <summary>
    /// Holds results of detailed consideration of all currents (torque, current and flux producing) 
    /// as well as verification for utilization limits and operating range limits
    /// </summary>
    public class MotorDimensioningDetailResults : EqualityComparerBase<MotorDimensioningDetailResults>
    {
        /// <summary>
        /// Bundles three already-computed parts without inspecting them: the motor currents for the
        /// load, the nested LoadData.LoadLimits, and the curve information. Any of them may be
        /// null.
        /// </summary>
        public MotorDimensioningDetailResults(MotorCurrentsForLoad currentsForLoad, LoadData.LoadLimits loadLimits, CurveInfos curveInfos)
        {
            CurrentsForLoad = currentsForLoad;
            LoadLimits = loadLimits;
            CurveInfos = curveInfos;
        }

        /// <summary>
        /// CurrentsForLoad
        /// </summary>
        public MotorCurrentsForLoad CurrentsForLoad { get; }

        /// <summary>
        /// LoadLimits
        /// </summary>
        public LoadData.LoadLimits LoadLimits { get; }

        /// <summary>
        /// CurveInfos
        /// </summary>
        public CurveInfos CurveInfos { get; }

        /// <summary>
        /// Unlike the classes above, all three members are compared only through
        /// EqualityComparer&lt;T&gt;.Default. The result therefore depends entirely on how
        /// MotorCurrentsForLoad, LoadData.LoadLimits and CurveInfos define equality, and reduces to
        /// reference identity for any of them that does not override it.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            MotorDimensioningDetailResults convertedObj = obj as MotorDimensioningDetailResults;
            if (convertedObj == null)
            {
                return false;
            }

            // Null on both sides counts as equal; null on one side only makes the results unequal.
            if (!EqualityComparer<MotorCurrentsForLoad>.Default.Equals(this.CurrentsForLoad, convertedObj.CurrentsForLoad))
            {
                return false;
            }

            if (!EqualityComparer<LoadData.LoadLimits>.Default.Equals(this.LoadLimits, convertedObj.LoadLimits))
            {
                return false;
            }            

            if (!EqualityComparer<CurveInfos>.Default.Equals(this.CurveInfos, convertedObj.CurveInfos))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the hash by summing the members' own hash codes rather than using System.HashCode
        /// as the classes above do.
        /// </summary>
        public override int GetHashCode()
        {
            // Starting from zero means an instance whose three members are all null hashes to 0.
            int hashCode = 0;

            // Null members are skipped and contribute nothing. For example, if only LoadLimits is
            // set, the result is exactly LoadLimits.GetHashCode().
            if (this.CurrentsForLoad != null)
            {
                // In C#'s default unchecked context, integer addition wraps on overflow, so large
                // member hashes give a wrapped sum instead of an exception.
                hashCode += this.CurrentsForLoad.GetHashCode();
            }

            if (this.LoadLimits != null)
            {
                hashCode += this.LoadLimits.GetHashCode();
            }

            if (this.CurveInfos != null)
            {
                hashCode += this.CurveInfos.GetHashCode();
            }

            // Addition is commutative, so the result does not depend on the order in which the
            // members are visited.
            return hashCode;
        }
    }
}
