/*
 * Holds the single number the force-factor service job returns, the base load force factor, and
 * gives it value equality and cloning. The job uses 1 as the fallback value whenever it cannot
 * compute a factor.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear
{
    public class GetForceFactorForSimpleSelectionLinearResult : EqualityComparerBase<GetForceFactorForSimpleSelectionLinearResult>, ICloneable<GetForceFactorForSimpleSelectionLinearResult>
    {
        public GetForceFactorForSimpleSelectionLinearResult(double baseLoadForceFactor)
        {
            BaseLoadForceFactor = baseLoadForceFactor;
        }

        public double BaseLoadForceFactor { get; }

        public GetForceFactorForSimpleSelectionLinearResult Clone()
        {
            return new GetForceFactorForSimpleSelectionLinearResult(BaseLoadForceFactor);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetForceFactorForSimpleSelectionLinearResult that)
            {
                return false;
            }

            // Uses double.Equals, so two NaN values count as equal here, unlike with the ==
            // operator.
            if (!BaseLoadForceFactor.Equals(that.BaseLoadForceFactor))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BaseLoadForceFactor);
        }
    }
}
