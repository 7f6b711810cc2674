/*
 * Pairs linear-motor dimensioning results with a load status and gives the pair value equality.
 * Equals compares both parts with their default comparers, and GetHashCode combines the same two,
 * so equal pairs hash alike.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.LinearMotor;

namespace Shared.Motor.DomainModel.LinearMotorCheckResults
{
    public class LinearMotorResultsAndStatusLoad : EqualityComparerBase<MotorResultsAndStatusLoad>
    {
        public LinearMotorDimensioningResults DimensioningResults { get; }
        public MotorDimensioningStatusLoadMotor DimensioningStatusLoad { get; }

        /// <summary>
        /// Both references are stored as given and shared rather than copied.
        /// </summary>
        public LinearMotorResultsAndStatusLoad(
            LinearMotorDimensioningResults dimensioningResults,
            MotorDimensioningStatusLoadMotor dimensioningStatusLoad)
        {
            DimensioningResults = dimensioningResults;
            DimensioningStatusLoad = dimensioningStatusLoad;
        }

        /// <summary>
        /// The default comparers call each part's own Equals, and two null parts compare equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not LinearMotorResultsAndStatusLoad other)
                return false;

            if (!EqualityComparer<LinearMotorDimensioningResults>.Default.Equals(DimensioningResults, other.DimensioningResults))
                return false;

            if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(DimensioningStatusLoad, other.DimensioningStatusLoad))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                DimensioningResults,
                DimensioningStatusLoad);
        }
    }
}
