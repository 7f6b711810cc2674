/*
 * Holds the four default factors returned by the simple-selection lookup: speed and torque, each
 * for base load and for overload. The values are fixed at construction, and Clone copies them into
 * a new instance. Equals checks them pairwise with the IsEqual extension in a fixed order and
 * stops at the first mismatch.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection
{
    /// <summary>
    /// System service result's class of <see cref="SS_GetDefaultFactorsForSimpleSelection" />
    /// </summary>
    public class GetDefaultFactorsForSimpleSelectionResult : EqualityComparerBase<GetDefaultFactorsForSimpleSelectionResult>, ICloneable<GetDefaultFactorsForSimpleSelectionResult>
    {
        #region Constructors

        /// <summary>
        /// No range checks are made, so any double, including NaN or a negative value, is stored as
        /// given.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionResult(double baseLoadSpeedFactor,
            double baseLoadTorqueFactor,
            double overloadSpeedFactor,
            double overloadTorqueFactor)
        {
            BaseLoadSpeedFactor = baseLoadSpeedFactor;
            BaseLoadTorqueFactor = baseLoadTorqueFactor;
            OverloadSpeedFactor = overloadSpeedFactor;
            OverloadTorqueFactor = overloadTorqueFactor;
        }

        #endregion Constructors

        #region Properties

        public double BaseLoadSpeedFactor { get; }
        public double BaseLoadTorqueFactor { get; }
        public double OverloadSpeedFactor { get; }
        public double OverloadTorqueFactor { get; }

        #endregion Properties

        /// <summary>
        ///     Forces the clone of the service's results
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionResult Clone()
        {
            // All members are doubles, so passing them to the constructor already gives an
            // independent copy.
            return new GetDefaultFactorsForSimpleSelectionResult(
                BaseLoadSpeedFactor,
                BaseLoadTorqueFactor,
                OverloadSpeedFactor,
                OverloadTorqueFactor
            );
        }

        /// <summary>
        ///     Compare the given object with present object.
        /// </summary>
        /// <param name="obj"></param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetDefaultFactorsForSimpleSelectionResult other))
            {
                return false;
            }

            // Factors are compared with the IsEqual extension rather than ==, so the rule inside
            // IsEqual decides whether two factors match.
            if (!BaseLoadSpeedFactor.IsEqual(other.BaseLoadSpeedFactor))
            {
                return false;
            }

            if (!BaseLoadTorqueFactor.IsEqual(other.BaseLoadTorqueFactor))
            {
                return false;
            }

            if (!OverloadSpeedFactor.IsEqual(other.OverloadSpeedFactor))
            {
                return false;
            }

            // The last comparison's result is returned directly, so a match on all four factors
            // yields true.
            return OverloadTorqueFactor.IsEqual(other.OverloadTorqueFactor);
        }

        /// <summary>
        ///     A hash code for this object.
        /// </summary>
        /// <returns>An int.</returns>
        public override int GetHashCode()
        => HashCode.Combine(BaseLoadSpeedFactor, BaseLoadTorqueFactor, OverloadSpeedFactor, OverloadTorqueFactor);
    }
}
