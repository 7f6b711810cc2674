/*
 * Bundles one motor's characteristic curves and load points and, on request, converts them once
 * from force or torque to power while it is being built. The constructor stores every argument and
 * clips the two voltage limit curves against their matching max curves. Then, if createPowerCurves
 * is set, it replaces each curve, each point and the load characteristics with its power form,
 * using the force path for linear motors and the torque path otherwise. Code outside the class
 * cannot change these values after construction. Equality compares every stored value, curves
 * first, and the hash code is built from the same values.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel
{
    public class CurveInfos : EqualityComparerBase<CurveInfos>
    {
        /// <summary>
        /// All assignments must come before the two calls below, because both calls read and
        /// overwrite the properties. Clipping runs first, so it works on the curves in their input
        /// units, and the power conversion then transforms curves that are already clipped. When
        /// createPowerCurves is false, createPowerCurvesForLinearMotor is ignored and every value
        /// stays as passed.
        /// </summary>
        public CurveInfos(bool createPowerCurves, bool createPowerCurvesForLinearMotor, ICurve2DAccessor maxTorqueCurve, ICurve2DAccessor continousCurve, ICurve2DAccessor alternativeContinousCurve, ICurve2DAccessor voltageLimitCurve, ICurve2DAccessor maxTorqueCurveWithStf, ICurve2DAccessor voltageLimitCurveWithStf, ICurve2DAccessor maxCurveIntegrated, ICurve2DAccessor continuousCurveIntegrated, List<CurvePoint2D> loadEnvelopeCurve, CurvePoint2D thermalLoadPoint, CurvePoint2D peakLoadPoint, CurvePoint2D peakElectricalBrakingPoint, double? ratedSpeedAdjusted, OptimizedFor? optimizedFor, ILoadCharacteristics loadCharacteristics, double? maxSpeedWithoutVpm, bool is4CraneMotor)
        {
            MaxTorqueCurve = maxTorqueCurve;
            ContinousCurve = continousCurve;
            AlternativeContinousCurve = alternativeContinousCurve;
            VoltageLimitCurve = voltageLimitCurve;
            MaxTorqueCurveWithStf = maxTorqueCurveWithStf;
            VoltageLimitCurveWithStf = voltageLimitCurveWithStf;
            MaxCurveIntegrated = maxCurveIntegrated;
            ContinuousCurveIntegrated = continuousCurveIntegrated;
            LoadEnvelopeCurve = loadEnvelopeCurve;
            ThermalLoadPoint = thermalLoadPoint;
            PeakLoadPoint = peakLoadPoint;
            PeakElectricalBrakingPoint = peakElectricalBrakingPoint;
            RatedSpeedAdjusted = ratedSpeedAdjusted;
            OptimizedFor = optimizedFor;
            LoadCharacteristics = loadCharacteristics;
            MaxSpeedWithoutVpm = maxSpeedWithoutVpm;
            Is4CraneMotor = is4CraneMotor;

            LimitVoltageLimitCurvesToMax();

            if (createPowerCurves)
            {
                CreatePowerCurves(createPowerCurvesForLinearMotor);
            }
        }
        /// <summary>
        /// Each voltage limit curve is paired with its own max curve: the plain one with
        /// MaxTorqueCurve and the Stf one with MaxTorqueCurveWithStf. The largest Y value of that
        /// max curve is handed to ClipVoltageLimitCurve as the bound. If either curve of a pair is
        /// null, that pair is left unchanged.
        /// </summary>
        void LimitVoltageLimitCurvesToMax()
        {
            if (VoltageLimitCurve != null && MaxTorqueCurve != null)
                VoltageLimitCurve = VoltageLimitCurveHelper.ClipVoltageLimitCurve(VoltageLimitCurve, MaxTorqueCurve.GetMaxY());
            if (VoltageLimitCurveWithStf != null && MaxTorqueCurveWithStf != null)
                VoltageLimitCurveWithStf = VoltageLimitCurveHelper.ClipVoltageLimitCurve(VoltageLimitCurveWithStf, MaxTorqueCurveWithStf.GetMaxY());
        }
        /// <summary>
        /// Only chooses the conversion family. Both paths rewrite the same twelve curve and point
        /// properties, plus LoadCharacteristics.
        /// </summary>
        void CreatePowerCurves(bool createPowerCurvesForLinearMotor)
        {
            if (createPowerCurvesForLinearMotor)
                CreatePowerCurvesForLinearMotor();
            else
                CreatePowerCurvesForRotaryMotor();
        }
        /// <summary>
        /// Each curve and point is replaced by SZMath.PowerFromForce applied to itself, and a null
        /// entry stays null rather than being passed to the converter. RatedSpeedAdjusted,
        /// OptimizedFor, MaxSpeedWithoutVpm and Is4CraneMotor are read-only and are not converted.
        /// </summary>
        void CreatePowerCurvesForLinearMotor()
        {
            MaxTorqueCurve = MaxTorqueCurve == null ? null : SZMath.PowerFromForce(MaxTorqueCurve);
            ContinousCurve = ContinousCurve == null ? null : SZMath.PowerFromForce(ContinousCurve);
            AlternativeContinousCurve = AlternativeContinousCurve == null ? null : SZMath.PowerFromForce(AlternativeContinousCurve);
            VoltageLimitCurve = VoltageLimitCurve == null ? null : SZMath.PowerFromForce(VoltageLimitCurve);

            MaxTorqueCurveWithStf = MaxTorqueCurveWithStf == null ? null : SZMath.PowerFromForce(MaxTorqueCurveWithStf);
            VoltageLimitCurveWithStf = VoltageLimitCurveWithStf == null ? null : SZMath.PowerFromForce(VoltageLimitCurveWithStf);

            MaxCurveIntegrated = MaxCurveIntegrated == null ? null : SZMath.PowerFromForce(MaxCurveIntegrated);
            ContinuousCurveIntegrated = ContinuousCurveIntegrated == null ? null : SZMath.PowerFromForce(ContinuousCurveIntegrated);
            LoadEnvelopeCurve = LoadEnvelopeCurve == null ? null : SZMath.PowerFromForce(LoadEnvelopeCurve);

            ThermalLoadPoint = ThermalLoadPoint == null ? null : SZMath.PowerFromForce(ThermalLoadPoint);
            PeakLoadPoint = PeakLoadPoint == null ? null : SZMath.PowerFromForce(PeakLoadPoint);
            PeakElectricalBrakingPoint = PeakElectricalBrakingPoint == null ? null : SZMath.PowerFromForce(PeakElectricalBrakingPoint);

            // LoadCharacteristics is converted with RatedSpeedAdjusted, which may itself be null,
            // and the returned object replaces the original one.
            if (LoadCharacteristics != null)
            {
                LoadCharacteristics = LoadCharacteristics.CreatePowerCharacteristicsFromForce(RatedSpeedAdjusted);
            }
        }
        /// <summary>
        /// Mirrors the linear path, with SZMath.PowerFromTorque in place of PowerFromForce. Both
        /// methods list the same twelve properties, so both motor kinds convert the same set; a
        /// property added to one list needs adding to the other.
        /// </summary>
        void CreatePowerCurvesForRotaryMotor()
        {
            MaxTorqueCurve = MaxTorqueCurve == null ? null : SZMath.PowerFromTorque(MaxTorqueCurve);
            ContinousCurve = ContinousCurve == null ? null : SZMath.PowerFromTorque(ContinousCurve);
            AlternativeContinousCurve = AlternativeContinousCurve == null ? null : SZMath.PowerFromTorque(AlternativeContinousCurve);
            VoltageLimitCurve = VoltageLimitCurve == null ? null : SZMath.PowerFromTorque(VoltageLimitCurve);

            MaxTorqueCurveWithStf = MaxTorqueCurveWithStf == null ? null : SZMath.PowerFromTorque(MaxTorqueCurveWithStf);
            VoltageLimitCurveWithStf = VoltageLimitCurveWithStf == null ? null : SZMath.PowerFromTorque(VoltageLimitCurveWithStf);

            MaxCurveIntegrated = MaxCurveIntegrated == null ? null : SZMath.PowerFromTorque(MaxCurveIntegrated);
            ContinuousCurveIntegrated = ContinuousCurveIntegrated == null ? null : SZMath.PowerFromTorque(ContinuousCurveIntegrated);
            LoadEnvelopeCurve = LoadEnvelopeCurve == null ? null : SZMath.PowerFromTorque(LoadEnvelopeCurve);

            ThermalLoadPoint = ThermalLoadPoint == null ? null : SZMath.PowerFromTorque(ThermalLoadPoint);
            PeakLoadPoint = PeakLoadPoint == null ? null : SZMath.PowerFromTorque(PeakLoadPoint);
            PeakElectricalBrakingPoint = PeakElectricalBrakingPoint == null ? null : SZMath.PowerFromTorque(PeakElectricalBrakingPoint);

            if (LoadCharacteristics != null)
            {
                LoadCharacteristics = LoadCharacteristics.CreatePowerCharacteristicsFromTorque(RatedSpeedAdjusted);
            }
        }

        /// <summary>
        /// The private setters are used only by the constructor and the helpers it calls, so these
        /// values are fixed once construction returns. In an instance built with createPowerCurves
        /// they hold power values even though the names still say torque.
        /// </summary>
        public ICurve2DAccessor MaxTorqueCurve { get; private set; }
        public ICurve2DAccessor ContinousCurve { get; private set; }
        public ICurve2DAccessor AlternativeContinousCurve { get; private set; }
        public ICurve2DAccessor VoltageLimitCurve { get; private set; }
        public ICurve2DAccessor MaxTorqueCurveWithStf { get; private set; }
        public ICurve2DAccessor VoltageLimitCurveWithStf { get; private set; }
        public ICurve2DAccessor MaxCurveIntegrated { get; private set; }
        public ICurve2DAccessor ContinuousCurveIntegrated { get; private set; }
        public List<CurvePoint2D> LoadEnvelopeCurve { get; private set; }
        public CurvePoint2D ThermalLoadPoint { get; private set; }
        public CurvePoint2D PeakLoadPoint { get; private set; }
        public CurvePoint2D PeakElectricalBrakingPoint { get; private set; }
        /// <summary>
        /// These four properties are get-only and keep their constructor values in both the plain
        /// mode and the power mode.
        /// </summary>
        public double? RatedSpeedAdjusted { get; }
        public OptimizedFor? OptimizedFor { get; }
        public ILoadCharacteristics LoadCharacteristics { get; private set; }
        public double? MaxSpeedWithoutVpm { get; }
        public bool Is4CraneMotor { get; }

        /// <summary>
        /// The exact type check means an instance of a derived type never equals a plain
        /// CurveInfos, which keeps the comparison symmetric. The checks stop at the first
        /// difference. The doubles go through Compare.Double.IsEqual rather than ==, and the
        /// curves, points and load characteristics use their own types' Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (GetType() != obj.GetType()) return false;
            var other = obj as CurveInfos;
            if (other == null) return false;

            if (!CurvesAreEqual(other)) return false;

            if (!LoadEnvelopeCurve.SequenceEqualSafe(other.LoadEnvelopeCurve)) return false;
            if (!Compare.Double.IsEqual(RatedSpeedAdjusted, other.RatedSpeedAdjusted)) return false;
            if (!OptimzedForEquals(other)) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(ThermalLoadPoint, other.ThermalLoadPoint)) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(PeakLoadPoint, other.PeakLoadPoint)) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(PeakElectricalBrakingPoint, other.PeakElectricalBrakingPoint)) return false;
            if (!EqualityComparer<ILoadCharacteristics>.Default.Equals(LoadCharacteristics, other.LoadCharacteristics)) return false;
            if (!Compare.Double.IsEqual(MaxSpeedWithoutVpm, other.MaxSpeedWithoutVpm)) return false;
            if (Is4CraneMotor != other.Is4CraneMotor) return false;
            return true;
        }

        /// <summary>
        /// Compares only the eight curve accessors, not the load envelope or the points. A null
        /// other is accepted: each property is then compared with null, so the result is true only
        /// when all eight curves of this instance are null, for example an instance built with only
        /// load points.
        /// </summary>
        public bool CurvesAreEqual(CurveInfos other)
        {
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxTorqueCurve, other?.MaxTorqueCurve)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinousCurve, other?.ContinousCurve)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(AlternativeContinousCurve, other?.AlternativeContinousCurve)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(VoltageLimitCurve, other?.VoltageLimitCurve)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxTorqueCurveWithStf, other?.MaxTorqueCurveWithStf)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(VoltageLimitCurveWithStf, other?.VoltageLimitCurveWithStf)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinuousCurveIntegrated, other?.ContinuousCurveIntegrated)) return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxCurveIntegrated, other?.MaxCurveIntegrated)) return false;
            return true;
        }

        /// <summary>
        /// Both unset gives true. Exactly one set gives false, from the first or the second check;
        /// for example, null against a value returns false in the first block. When both are set,
        /// the result is true only if the two enum values match.
        /// </summary>
        private bool OptimzedForEquals(CurveInfos o)
        {
            if (!OptimizedFor.HasValue)
            {
                if (o.OptimizedFor.HasValue)
                    return false;
            }

            if (OptimizedFor.HasValue)
            {
                if (!o.OptimizedFor.HasValue)
                    return false;
            }

            if (OptimizedFor.HasValue)
            {
                if (o.OptimizedFor.HasValue)
                {
                    if (OptimizedFor.Value != o.OptimizedFor.Value)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Covers the same values as Equals, added in a fixed order, so equal instances get equal
        /// hashes as long as each member hashes consistently with its Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(MaxTorqueCurve);
            hashCode.Add(ContinousCurve);
            hashCode.Add(AlternativeContinousCurve);
            hashCode.Add(VoltageLimitCurve);
            hashCode.Add(MaxTorqueCurveWithStf);
            hashCode.Add(VoltageLimitCurveWithStf);
            hashCode.Add(ContinuousCurveIntegrated);
            hashCode.Add(MaxCurveIntegrated);
            // The load envelope adds each point in list order, so reordering its points changes
            // the hash. A null list adds nothing and therefore hashes the same as an empty list.
            if (LoadEnvelopeCurve != null)
            {
                foreach (var curvePoint in LoadEnvelopeCurve)
                {
                    hashCode.Add(curvePoint);
                }
            }
            hashCode.Add(ThermalLoadPoint);
            hashCode.Add(PeakLoadPoint);
            hashCode.Add(PeakElectricalBrakingPoint);
            hashCode.Add(RatedSpeedAdjusted);
            hashCode.Add(OptimizedFor);
            hashCode.Add(LoadCharacteristics);
            hashCode.Add(MaxSpeedWithoutVpm);
            hashCode.Add(Is4CraneMotor);
            return hashCode.ToHashCode();
        }
    }
}
