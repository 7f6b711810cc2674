using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Motor calculation results and load dependent motor state of one load.
    /// </summary>
    public class MotorResultsAndStatusLoad : EqualityComparerBase<MotorResultsAndStatusLoad>
    {
        /// <summary>
        /// Motor calculation results for requested load
        /// </summary>
        public RotaryMotorDimensioningResults DimensioningResults { get; }

        /// <summary>
        /// Load dependent motor state and problem report of requested load
        /// </summary>
        public MotorDimensioningStatusLoadMotor DimensioningStatusLoad { get; }

        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="dimensioningResults">Motor calculation results</param>
        /// <param name="dimensioningStatusLoad">Load dependent motor state</param>
        public MotorResultsAndStatusLoad(RotaryMotorDimensioningResults dimensioningResults, MotorDimensioningStatusLoadMotor dimensioningStatusLoad)
        {
            // Both references are stored as given, without a copy, so later changes to the passed
            // objects show through this instance.
            DimensioningResults = dimensioningResults;
            DimensioningStatusLoad = dimensioningStatusLoad;
        }

        /// <summary>
        /// Checks whether <paramref name="obj"/> contains the same values as this instance.
        /// </summary>
        /// <param name="obj">The object to check for equality with this instance.</param>
        /// <returns>True, if both instances contain the same values, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is MotorResultsAndStatusLoad motorResultsAndStatusLoad))
            {
                return false;
            }

            // The default comparer handles null on either side, so two instances with both results
            // null compare equal.
            if (!EqualityComparer<RotaryMotorDimensioningResults>.Default.Equals(DimensioningResults, motorResultsAndStatusLoad.DimensioningResults))
            {
                return false;
            }

            // Status is checked only after the results match, so the more expensive comparison is
            // skipped when the results already differ.
            if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(DimensioningStatusLoad, motorResultsAndStatusLoad.DimensioningStatusLoad))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash of this instance.
        /// </summary>
        /// <returns>The hash of this instance.</returns>
        public override int GetHashCode()
        {
            // A null part adds nothing, so an instance with both parts null hashes to 0, matching
            // the rule in Equals that two nulls are equal.
            int result = 0;
            if (DimensioningResults != null)
            {
                result += DimensioningResults.GetHashCode();
            }
            if (DimensioningStatusLoad != null)
            {
                result += DimensioningStatusLoad.GetHashCode();
            }

            return result;
        }
    }
}
