/*
 * Pairs a relative curve with reference values for its X and Y axes. The curve is either built
 * from a list of points or taken as a ready CurveData2D. Two curves are equal only when they have
 * the same runtime type, equal curve data and matching reference values under the significance
 * library's double comparison.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.Curves
{
    public class MotorRelativeCharacteristicCurve
    {
        public MotorRelativeCharacteristicCurve(SZDouble referenceValueX, SZDouble referenceValueY, IReadOnlyList<CurvePoint2D> curvePoints)
        {
            ReferenceValue_X = referenceValueX;
            ReferenceValue_Y = referenceValueY;
            RelativeCurve = new CurveData2D(curvePoints);
        }

        public MotorRelativeCharacteristicCurve(SZDouble referenceValueX, SZDouble referenceValueY, CurveData2D curveData)
        {
            ReferenceValue_X = referenceValueX;
            ReferenceValue_Y = referenceValueY;
            RelativeCurve = curveData;
        }

        public CurveData2D RelativeCurve { get; }
        public SZDouble ReferenceValue_X { get; }
        public SZDouble ReferenceValue_Y { get; }


        /// <summary>
        /// The two-argument Equals here is object.Equals, so two null curves count as equal. The
        /// reference values are compared only after the curves match.
        /// </summary>
        protected bool Equals(MotorRelativeCharacteristicCurve other)
        {
            return Equals(RelativeCurve, other.RelativeCurve)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(ReferenceValue_X, other.ReferenceValue_X)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(ReferenceValue_Y, other.ReferenceValue_Y);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((MotorRelativeCharacteristicCurve)obj);
        }

        /// <summary>
        /// Multiplies by 397 and XORs to mix the curve's hash with both reference-value hashes, and
        /// leaves out the curve term when it is null.
        /// </summary>
        public override int GetHashCode()
        {
            return RelativeCurve != null
                ? (RelativeCurve.GetHashCode() * 397 ^ ReferenceValue_X.GetHashCode()) * 397 ^ ReferenceValue_Y.GetHashCode()
                : ReferenceValue_X.GetHashCode() * 397 ^ ReferenceValue_Y.GetHashCode();
        }
    }
}
