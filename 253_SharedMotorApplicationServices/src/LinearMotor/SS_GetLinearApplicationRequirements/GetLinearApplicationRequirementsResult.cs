/*
 * Answer of the application-requirements job: the feeder requirements, which may be null, and a
 * motor count. The job returns count 0 only for rejected input and 1 otherwise. Requirements are
 * set only when a load cycle with segments exists.
 */
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements
{
    public class GetLinearApplicationRequirementsResult : EqualityComparerBase<GetLinearApplicationRequirementsResult>, ICloneable<GetLinearApplicationRequirementsResult>
    {
        #region public methods

        public GetLinearApplicationRequirementsResult(RequirementsForLinearFeeder requirements, int countOfMotors)
        {
            Requirements = requirements;
            CountOfMotors = countOfMotors;
        }

        public RequirementsForLinearFeeder Requirements { get; }

        public int CountOfMotors { get; }

        /// <summary>
        /// A null Requirements stays null in the clone, and the count is copied.
        /// </summary>
        public GetLinearApplicationRequirementsResult Clone()
        {
            return new GetLinearApplicationRequirementsResult(Requirements?.Clone(), CountOfMotors);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetLinearApplicationRequirementsResult that)
            {
                return false;
            }

            // Both members must match. A null Requirements on both sides compares equal through
            // the default comparer.
            if (!EqualityComparer<RequirementsForLinearFeeder>.Default.Equals(Requirements, that.Requirements))
            {
                return false;
            }

            if (CountOfMotors != that.CountOfMotors)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Requirements, CountOfMotors);
        }
        #endregion public methods
    }
}
