/*
 * Holds the load cycle of a linear motor at one stage: its segments, the max-values summary,
 * effective force, average velocity, optional minimum constant velocity and maximum static force,
 * a time step, the overall traversing distance, a standstill friction flag and mechanical model
 * data. The constructor takes the concrete linear types and exposes them through the shared
 * interfaces. TotalDuration treats each segment as lasting one time step, and EffectivePower is
 * derived from effective force and average velocity. Equals compares every stored value and
 * GetHashCode sums their hashes.
 */
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LinearLoadCycleAtStage : EqualityComparerBase<LinearLoadCycleAtStage>, ILoadCycleAtStage, ICloneable<LinearLoadCycleAtStage>
    {
        /// <summary>
        /// Taking the concrete list and max-values types here is what lets Clone cast the interface
        /// properties back without failing for any instance built through this constructor.
        /// </summary>
        public LinearLoadCycleAtStage(IReadOnlyList<LinearLoadCycleSegment> linearLoadCycleSegments, LinearLoadCycle4MaxValues loadCycle4MaxValues, double effectiveForce, double averageVelocity, double? minConstantVelocity, double? maxStaticForce, double deltaT, double overallTraversingDistance, bool isFrictionAtStandStill, MechanicalModelData mechanicalModelData)
        {
            LoadSegments = linearLoadCycleSegments;
            LoadCycle4MaxValues = loadCycle4MaxValues;
            EffectiveWorkLoad = effectiveForce;
            AverageWorkSpeed = averageVelocity;
            MinConstantWorkSpeed = minConstantVelocity;
            MaxStaticWorkLoad = maxStaticForce;
            DeltaT = deltaT;
            Distance = overallTraversingDistance;
            IsFrictionAtStandStill = isFrictionAtStandStill;
            MechanicalModelData = mechanicalModelData;
        }

        public IReadOnlyList<ILoadCycleSegment> LoadSegments { get; }

        public ILoadCycle4MaxValues LoadCycle4MaxValues { get; }

        public double EffectiveWorkLoad { get; }

        public double AverageWorkSpeed { get; }

        public double? MinConstantWorkSpeed { get; }

        public double? MaxStaticWorkLoad { get; }

        public double DeltaT { get; }

        /// <summary>
        /// E.g. DeltaT 0.01 with 500 segments gives 5; an empty segment list gives 0.
        /// </summary>
        public double TotalDuration => DeltaT * LoadSegments.Count;

        /// <summary>
        /// Uses the same divisor as the braking ramp's PeakPower, e.g. effective force 300 and
        /// average velocity 200 give 300 × 200 / 60000 = 1.
        /// </summary>
        public double EffectivePower => EffectiveWorkLoad * AverageWorkSpeed / 60000d;

        public double Distance { get; }

        public bool IsFrictionAtStandStill { get; }

        public MechanicalModelData MechanicalModelData { get; }

        public LinearLoadCycleAtStage Clone()
        {
            // The segment list, max-values object and MechanicalModelData are handed on as the
            // same references rather than cloned, so the copy shares them with this instance.
            return new LinearLoadCycleAtStage((IReadOnlyList<LinearLoadCycleSegment>)LoadSegments, (LinearLoadCycle4MaxValues)LoadCycle4MaxValues, EffectiveWorkLoad, AverageWorkSpeed, MinConstantWorkSpeed, MaxStaticWorkLoad, DeltaT, Distance, IsFrictionAtStandStill, MechanicalModelData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as LinearLoadCycleAtStage;
            if (other == null)
            {
                return false;
            }

            if (!LoadSegments.SequenceEqualSafe(other.LoadSegments))
            {
                return false;
            }

            // EqualityComparer.Default calls the max-values object's own Equals and treats two
            // nulls as equal.
            if (!EqualityComparer<ILoadCycle4MaxValues>.Default.Equals(LoadCycle4MaxValues, other.LoadCycle4MaxValues))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(EffectiveWorkLoad, other.EffectiveWorkLoad))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(AverageWorkSpeed, other.AverageWorkSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MinConstantWorkSpeed, other.MinConstantWorkSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MaxStaticWorkLoad, other.MaxStaticWorkLoad))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(DeltaT, other.DeltaT))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(Distance, other.Distance))
            {
                return false;
            }

            if (IsFrictionAtStandStill != other.IsFrictionAtStandStill)
            {
                return false;
            }

            if (!EqualityComparer<MechanicalModelData>.Default.Equals(MechanicalModelData, other.MechanicalModelData))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes are summed, so segment order does not change the result and int overflow
            // wraps; missing optional values add 0. LoadCycle4MaxValues must not be null, since
            // its GetHashCode is called directly.
            int hashCode = 0;
            foreach (var segment in LoadSegments)
            {
                hashCode += segment.GetHashCode();
            }

            hashCode += LoadCycle4MaxValues.GetHashCode();
            hashCode += EffectiveWorkLoad.GetHashCode();
            hashCode += AverageWorkSpeed.GetHashCode();
            hashCode += MinConstantWorkSpeed.HasValue ? MinConstantWorkSpeed.Value.GetHashCode() : 0;
            hashCode += MaxStaticWorkLoad.HasValue ? MaxStaticWorkLoad.Value.GetHashCode() : 0;
            hashCode += DeltaT.GetHashCode();
            hashCode += Distance.GetHashCode();
            hashCode += IsFrictionAtStandStill.GetHashCode();
            hashCode += MechanicalModelData.GetHashCode();
            return hashCode;
        }
    }
}
