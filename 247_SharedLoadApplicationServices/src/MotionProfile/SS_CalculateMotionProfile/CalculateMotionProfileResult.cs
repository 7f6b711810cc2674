using System.Linq;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using MotionProfileModel = Shared.Load.DomainModel.MotionProfile.MotionProfile;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile
{
    /// <summary>
    /// CalculateMotionProfileResult - result type of the application service CalculateMotionProfile
    /// </summary>
    public sealed class CalculateMotionProfileResult :
        ICloneable<CalculateMotionProfileResult>,
        IEquatable<CalculateMotionProfileResult>
    {
        /// <summary>
        /// The motion properties of the machine axis represented as a collection of motion profile
        /// descriptions or movements.
        /// </summary>
        public MotionProfileModel Profile { get; set; }

        /// <summary>
        /// Represents a series of closed-loop motions of a machine axis. 
        /// The start and the end of this loop can differ.
        /// </summary>
        public LoadCycleData LoadCycle { get; set; }

        /// <summary>
        /// Stores the result of the motion profile validation.
        /// </summary>
        public bool ProfileIsValid => Profile?.IsValid ?? false;

        /// <summary>
        /// Whether and anti-slip acceleration limit was exceeded or not.
        /// </summary>
        public bool IsAntiSlipAccelerationLimitExceeded { get; set; }

        /// <summary>
        /// Whether the velocity of the first and last point of the  motion profile is identical or not.
        /// </summary>
        public bool AreTheFirstAndLastPointsSpeedIdentical { get; set; }

        /// <summary>
        /// Defines a motion profile as empty by setting the necessary properties for isEmpty calculation
        /// </summary>
        public static CalculateMotionProfileResult Empty => new CalculateMotionProfileResult(
            new MotionProfileModel(), new LoadCycleData(), false, true);

        /// <summary>
        /// Determines whether the movements collection of the profile contains elements or not.
        /// </summary>
        /// <returns>True if the movements collection exists and contains no elements, otherwise false.</returns>
        public bool IsEmpty => Profile?.Movements != null && !Profile.Movements.Any();

        /// <summary>
        /// Default constructor of the class CalculateMotionProfileResult.
        /// </summary>
        public CalculateMotionProfileResult()
        {
        }

        /// <summary>
        /// Constructor with arguments of the class CalculateMotionProfileResult.
        /// </summary>
        public CalculateMotionProfileResult(MotionProfileModel motionProfile, LoadCycleData loadCycle,
                bool isAntiSlipAccelerationLimitExceeded, bool areTheFirstAndLastPointsSpeedIdentical)
        {
            // All four values are stored as given, so Profile and LoadCycle stay shared with the
            // caller. ProfileIsValid is false when Profile is null. IsEmpty is true only when
            // Profile and its Movements are both non-null and Movements has no element, so a null
            // Profile counts as not empty. Empty builds a new instance on every access through
            // this constructor.
            Profile = motionProfile;
            LoadCycle = loadCycle;
            IsAntiSlipAccelerationLimitExceeded = isAntiSlipAccelerationLimitExceeded;
            AreTheFirstAndLastPointsSpeedIdentical = areTheFirstAndLastPointsSpeedIdentical;
        }


        /// <summary>
        /// Clone method of the class CalculateMotionProfileResult.
        /// </summary>
        public CalculateMotionProfileResult Clone()
        {
            // The null-conditional calls keep a null Profile or LoadCycle null in the copy instead
            // of throwing. ProfileIsValid and IsEmpty are not passed because they are recomputed
            // from the cloned Profile.
            return new CalculateMotionProfileResult(Profile?.Clone(), LoadCycle?.Clone(),
                IsAntiSlipAccelerationLimitExceeded, AreTheFirstAndLastPointsSpeedIdentical);
        }


        /// <summary>
        /// Checks for equality of the current objects.
        /// </summary>
        /// <param name="obj">Destination object to check.</param>
        /// <returns>True if the objects are equal, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as CalculateMotionProfileResult);
        }

        /// <summary>
        /// Checks for value equality of the current object.
        /// </summary>
        /// <param name="other">Destination object to check.</param>
        /// <returns>True if the objects are value-equals, otherwise false.</returns>
        public bool Equals(CalculateMotionProfileResult other)
        {
            // The static Equals handles null on either side before calling the instance Equals.
            // ProfileIsValid and IsEmpty are derived from Profile but are still compared, so they
            // count even if Profile's own Equals ignores validity or movements.
            return other != null &&
                   Equals(Profile, other.Profile) &&
                   Equals(LoadCycle, other.LoadCycle) &&
                   ProfileIsValid == other.ProfileIsValid &&
                   IsAntiSlipAccelerationLimitExceeded == other.IsAntiSlipAccelerationLimitExceeded &&
                   AreTheFirstAndLastPointsSpeedIdentical == other.AreTheFirstAndLastPointsSpeedIdentical &&
                   IsEmpty == other.IsEmpty;
        }

        /// <summary>
        /// Returns a hash code for the current instance of the class CalculateMotionProfileResult.
        /// </summary>
        /// <returns>The combined hash code of the motion profile, load cycle and the bool values.</returns>
        public override int GetHashCode()
        {
            // Hashes the same six values that Equals compares, so equal results always produce
            // equal hash codes.
            return HashCode.Combine(Profile, LoadCycle, ProfileIsValid, IsAntiSlipAccelerationLimitExceeded, AreTheFirstAndLastPointsSpeedIdentical, IsEmpty);
        }
    }
}
