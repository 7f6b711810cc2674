/*
 * Holds a linear motor's maximum curve shift factor together with a reference voltage, a
 * continuous curve and a maximum curve, plus a parallel set whose names end in Secondary. All of
 * these are read-only values set once by the constructor. Equals(object) first rules out null,
 * other runtime types and the same reference, then hands off to the typed Equals. That method
 * compares the three SZDouble values through Compare.Double.IsEqual and the four curves through
 * object equality. GetHashCode folds all seven values in a fixed order.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Curves;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.ProductDataLinear
{
    public class LinearMotorCurves : EqualityComparerBase<LinearMotorCurves>
    {
        /// <summary>
        /// Stores the arguments as given, without checks. Null curves are accepted, and both
        /// equality and hashing handle them.
        /// </summary>
        public LinearMotorCurves(SZDouble maxCurveShiftFactor, SZDouble referenceVoltage, MotorRelativeCharacteristicCurve continuousMotorCurve, MotorRelativeCharacteristicCurve maxMotorCurve, SZDouble referenceVoltageSecondary, MotorRelativeCharacteristicCurve continuousMotorCurveSecondary, MotorRelativeCharacteristicCurve maxMotorCurveSecondary)
        {
            this.MaxCurveShiftFactor = maxCurveShiftFactor;
            this.ReferenceVoltage = referenceVoltage;
            this.ContinuousMotorCurve = continuousMotorCurve;
            this.MaxMotorCurve = maxMotorCurve;
            this.ReferenceVoltageSecondary = referenceVoltageSecondary;
            this.ContinuousMotorCurveSecondary = continuousMotorCurveSecondary;
            this.MaxMotorCurveSecondary = maxMotorCurveSecondary;
        }

        #region Properties
        public SZDouble MaxCurveShiftFactor { get; }
        public SZDouble ReferenceVoltage { get; }
        public MotorRelativeCharacteristicCurve ContinuousMotorCurve { get; }
        public MotorRelativeCharacteristicCurve MaxMotorCurve { get; }
        public SZDouble ReferenceVoltageSecondary { get; }
        public MotorRelativeCharacteristicCurve ContinuousMotorCurveSecondary { get; }
        public MotorRelativeCharacteristicCurve MaxMotorCurveSecondary { get; }


        #endregion
        #region EqualityComparerBase

        protected bool Equals(LinearMotorCurves other)
        {
            // The two-argument Equals calls here resolve to static object.Equals. Two null curves
            // compare equal, one null curve makes the result false, and otherwise the curve's own
            // Equals decides. Because && short-circuits, the first mismatch ends the comparison.
            return Compare.Double.IsEqual(ReferenceVoltage, other.ReferenceVoltage) 
                   && Compare.Double.IsEqual(MaxCurveShiftFactor, other.MaxCurveShiftFactor) 
                   && Equals(ContinuousMotorCurve, other.ContinuousMotorCurve) 
                   && Equals(MaxMotorCurve, other.MaxMotorCurve)
                   && Compare.Double.IsEqual(ReferenceVoltageSecondary, other.ReferenceVoltageSecondary) 
                   && Equals(ContinuousMotorCurveSecondary, other.ContinuousMotorCurveSecondary) 
                   && Equals(MaxMotorCurveSecondary, other.MaxMotorCurveSecondary);
        }

        #endregion

        #region Object overrides
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This requires an exact runtime type match, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((LinearMotorCurves)obj);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash is seeded with the shift factor's hash. Each later step multiplies the
                // running value by 397 and XORs in the next member, with null curves adding 0. The
                // unchecked block lets the product wrap instead of throwing.
                var hashCode = MaxCurveShiftFactor.GetHashCode();
                hashCode = (hashCode * 397) ^ (ContinuousMotorCurve != null ? ContinuousMotorCurve.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MaxMotorCurve != null ? MaxMotorCurve.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ReferenceVoltage.GetHashCode();
                hashCode = (hashCode * 397) ^ (ContinuousMotorCurveSecondary != null ? ContinuousMotorCurveSecondary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MaxMotorCurveSecondary != null ? MaxMotorCurveSecondary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ReferenceVoltageSecondary.GetHashCode();
                return hashCode;
            }
        }

        #endregion
    }
}
