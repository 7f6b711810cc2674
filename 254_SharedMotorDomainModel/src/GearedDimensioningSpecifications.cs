using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using Shared.Motor.DomainModel.Enums;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Purpose: Specifies the input requirements for geared dimensioning.
    /// This class is immutable via readonly properties and Clone method
    /// </summary>
    /// <param name="motorDimSpecs"></param>
    /// <param name="gearedSpecificDimSpecs"> must be null for directly coupled. Can be also a Default object in case it contains no information.</param>
    public class GearedDimensioningSpecifications : EqualityComparerBase<GearedDimensioningSpecifications>, ICloneable<GearedDimensioningSpecifications>
    {
        /// <summary>
        /// No argument is checked; MotorDimSpecs may be null and Clone and Equals handle that.
        /// </summary>
        public GearedDimensioningSpecifications(MotorDimensioningSpecifications motorDimSpecs, GearedSpecificDimSpecs gearedSpecificDimSpecs)
        {
            this.MotorDimSpecs = motorDimSpecs;
            this.GearedSpecificDimSpecs = gearedSpecificDimSpecs;
        }

        public MotorDimensioningSpecifications MotorDimSpecs { get; }

        /// <summary>
        /// Leave this null for directly coupled.
        /// </summary>
        public GearedSpecificDimSpecs GearedSpecificDimSpecs { get; }

        /// <summary>
        /// Both parts are cloned with null propagation, so a directly coupled spec with null
        /// GearedSpecificDimSpecs clones to null again.
        /// </summary>
        public GearedDimensioningSpecifications Clone()
        {
            return new GearedDimensioningSpecifications(
                this.MotorDimSpecs?.Clone(),
                this.GearedSpecificDimSpecs?.Clone());

        }

        /// <summary>
        /// Two instances are equal when both parts are equal by their own Equals, with two nulls
        /// counting as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            if (obj is not GearedDimensioningSpecifications other) return false;
            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(this.MotorDimSpecs, other.MotorDimSpecs)) return false;
            if (!EqualityComparer<GearedSpecificDimSpecs>.Default.Equals(this.GearedSpecificDimSpecs, other.GearedSpecificDimSpecs)) return false;
            return true;
        }

        /// <summary>
        /// Uses the same two parts as Equals, so equal objects give equal hashes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(this.MotorDimSpecs, this.GearedSpecificDimSpecs);
    }
}
