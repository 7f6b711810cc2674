/*
 * Holds the single number produced by the simple-selection torque-factor step, the base load
 * torque factor. It is immutable, cloned by creating a new instance with the same value, and
 * compared by value.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using System;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection
{
    /// <summary>
    ///     Result of the torque factor determination of the simple selection.
    /// </summary>
    public class GetTorqueFactorForSimpleSelectionResult: EqualityComparerBase<GetTorqueFactorForSimpleSelectionResult>, ICloneable<GetTorqueFactorForSimpleSelectionResult>
    {
        public GetTorqueFactorForSimpleSelectionResult(double baseLoadTorqueFactor)
        {
            BaseLoadTorqueFactor = baseLoadTorqueFactor;
        }

        public double BaseLoadTorqueFactor { get; }

        public GetTorqueFactorForSimpleSelectionResult Clone()
        {
            return new GetTorqueFactorForSimpleSelectionResult(BaseLoadTorqueFactor);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (!(obj is GetTorqueFactorForSimpleSelectionResult objAsInput))
                return false;

            // object.Equals boxes both doubles and uses exact double equality. NaN therefore
            // equals NaN here, but 0.1 + 0.2 does not equal 0.3.
            if (!object.Equals(BaseLoadTorqueFactor, objAsInput.BaseLoadTorqueFactor))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BaseLoadTorqueFactor);
        }
    }
}
