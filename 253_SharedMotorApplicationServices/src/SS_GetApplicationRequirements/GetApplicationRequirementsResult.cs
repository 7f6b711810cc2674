/*
 * Holds the outcome of the get-application-requirements step: a RequirementsForMotor value paired
 * with a motor count. Both are fixed at construction. Clone copies the requirements through their
 * own Clone and the count as a plain int. Equals and GetHashCode use the same two values, so the
 * hash agrees with equality.
 */
using Shared.Motor.DomainModel;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetApplicationRequirements
{
    public class GetApplicationRequirementsResult
        :
        EqualityComparerBase<GetApplicationRequirementsResult>
        ,
        ICloneable<GetApplicationRequirementsResult>
    {
        public RequirementsForMotor Requirements { get; }
        public int CountOfMotors { get; }

        public GetApplicationRequirementsResult(
            RequirementsForMotor requirements,
            int countOfMotors
        ) {
            Requirements = requirements;
            CountOfMotors = countOfMotors;
        }

        public GetApplicationRequirementsResult Clone()
        {
            // Requirements may be null; the null-conditional call keeps null as null in the copy
            // instead of throwing.
            return new GetApplicationRequirementsResult
            (
                Requirements?.Clone(),
                CountOfMotors
            );
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as GetApplicationRequirementsResult;
            if (ReferenceEquals(other, null)) return false;

            // Two null requirements count as equal. Otherwise RequirementsForMotor's Equals
            // decides, and the counts must then match exactly.
            if (!System.Collections.Generic.EqualityComparer<RequirementsForMotor>.Default.Equals(Requirements, other.Requirements)) return false;
            
            if (CountOfMotors != other.CountOfMotors) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            // A null Requirements contributes a fixed value to the combined hash.
            return System.HashCode.Combine(Requirements, CountOfMotors);
        }
    }
}
