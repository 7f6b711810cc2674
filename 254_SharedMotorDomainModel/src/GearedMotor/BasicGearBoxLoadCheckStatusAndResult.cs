/*
 * Records the outcome of a basic gearbox load check: three validation results for mechanical
 * maximum torque, emergency-off torque and maximum speed, plus an optional torque utilization and
 * an optional braking load point. SumState combines the three results through SumStateCalculator
 * each time it is read. Equals compares every stored value and the derived sum state, using a
 * tolerance for the utilization, and GetHashCode follows the same fields.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.GearedMotor
{
    public class BasicGearBoxLoadCheckStatusAndResult : EqualityComparerBase<BasicGearBoxLoadCheckStatusAndResult>
    {
        /// <summary>
        /// The argument okTorqueMax is stored in OkGearTorqueMaxMechanic; the last two parameters
        /// default to null when a caller has no utilization or braking point.
        /// </summary>
        public BasicGearBoxLoadCheckStatusAndResult(
            ValidationResult okTorqueMax,
            ValidationResult okTorqueMaxEmergencyOff,
            ValidationResult okSpeedMax,
            double? utilizationOfMaxPossibleTorque = null,
            CurvePoint2D gearboxBrakingLoadPoint = null)
        {
            OkGearTorqueMaxMechanic = okTorqueMax;
            OkGearTorqueMaxEmergencyOff = okTorqueMaxEmergencyOff;
            OkGearSpeedMax = okSpeedMax;
            UtilizationOfMaxPossibleTorque = utilizationOfMaxPossibleTorque;
            GearboxBrakingLoadPoint = gearboxBrakingLoadPoint;
        }
        public ValidationResult OkGearTorqueMaxMechanic { get; }
        public ValidationResult OkGearTorqueMaxEmergencyOff { get; }
        public ValidationResult OkGearSpeedMax { get; }
        public double? UtilizationOfMaxPossibleTorque { get; }
        public CurvePoint2D GearboxBrakingLoadPoint { get; }

        /// <summary>
        /// Builds a new list from the three check results on every read, so the value is never
        /// cached; utilization and the braking point do not feed into it.
        /// </summary>
        public ValidationResult SumState
        {
            get
            {
                return SumStateCalculator.GetSumState(new List<ValidationResult>()
                {
                    OkGearTorqueMaxMechanic,
                    OkGearTorqueMaxEmergencyOff,
                    OkGearSpeedMax,
                });
            }
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj is not BasicGearBoxLoadCheckStatusAndResult other)
                return false;

            if (this.OkGearSpeedMax != other.OkGearSpeedMax)
                return false;
            if (this.OkGearTorqueMaxMechanic != other.OkGearTorqueMaxMechanic)
                return false;
            if (this.OkGearTorqueMaxEmergencyOff != other.OkGearTorqueMaxEmergencyOff)
                return false;
            // Uses the tolerance comparison on nullable values, so the hash adds only whether
            // a value is present.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.UtilizationOfMaxPossibleTorque, other.UtilizationOfMaxPossibleTorque))
                return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(this.GearboxBrakingLoadPoint, other.GearboxBrakingLoadPoint))
                return false;
            if (this.SumState != other.SumState)
                return false;

            return true;
        }

        /// <summary>
        /// Mirrors Equals field by field and recomputes the sum state, so each hash costs one
        /// GetSumState call.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(OkGearSpeedMax);
            hash.Add(OkGearTorqueMaxMechanic);
            hash.Add(OkGearTorqueMaxEmergencyOff);
            hash.Add(UtilizationOfMaxPossibleTorque.HasValue);
            // The default comparer returns 0 for a null braking point instead of throwing.
            hash.Add(EqualityComparer<CurvePoint2D>.Default.GetHashCode(GearboxBrakingLoadPoint));
            hash.Add(SumState);
            return hash.ToHashCode();
        }
    }
}
