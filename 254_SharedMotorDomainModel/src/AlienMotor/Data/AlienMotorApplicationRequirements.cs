/*
 * Holds three optional application limits as an immutable value object that can be copied and
 * compared by value. Each value is set once in the constructor and exposed read-only. Clone
 * rebuilds an instance from those values, and Equals and GetHashCode both cover exactly the same
 * three members.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.Data
{
    public class AlienMotorApplicationRequirements : EqualityComparerBase<AlienMotorApplicationRequirements>, ICloneable<AlienMotorApplicationRequirements>
    {
        /// <summary>
        /// Any argument may be null, meaning that requirement is not given; no range check is made
        /// here.
        /// </summary>
        public AlienMotorApplicationRequirements(SZDouble? maxRequiredWorkSpeed, SZDouble? baseloadWorkloadFactor, SZDouble? overloadWorkloadFactor)
        {
            MaxRequiredWorkSpeed = maxRequiredWorkSpeed;
            BaseloadWorkloadFactor = baseloadWorkloadFactor;
            OverloadWorkloadFactor = overloadWorkloadFactor;
        }

        public SZDouble? MaxRequiredWorkSpeed { get; }

        public SZDouble? BaseloadWorkloadFactor { get; }

        public SZDouble? OverloadWorkloadFactor { get; }

        public AlienMotorApplicationRequirements Clone()
        {
            return new AlienMotorApplicationRequirements(MaxRequiredWorkSpeed, BaseloadWorkloadFactor, OverloadWorkloadFactor);
        }

        /// <summary>
        /// Returns false for null or any other type, then compares the three values in order
        /// through Double.IsNullableEqual and stops at the first mismatch.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var typed = obj as AlienMotorApplicationRequirements;
            if (typed is null) return false;
            if (!Double.IsNullableEqual(MaxRequiredWorkSpeed, typed.MaxRequiredWorkSpeed)) return false;
            if (!Double.IsNullableEqual(BaseloadWorkloadFactor, typed.BaseloadWorkloadFactor)) return false;
            if (!Double.IsNullableEqual(OverloadWorkloadFactor, typed.OverloadWorkloadFactor)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.MaxRequiredWorkSpeed, this.BaseloadWorkloadFactor, this.OverloadWorkloadFactor);
        }
    }
}
