using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Shared.Load.DomainModel.MotionProfile
{
    /// <summary>
    /// The result indicating whether or not a motion profile has been validated.
    /// </summary>
    public sealed class MotionProfileValidationResult
    {
        /// <summary>
        /// Stores the given references and flags as passed; a null profile is accepted and makes
        /// ProfileIsValid false and IsEmpty false.
        /// </summary>
        public MotionProfileValidationResult(MotionProfile motionProfile, LoadCycleData loadCycle, bool isAntiSlipAccelerationLimitExceeded, bool areTheFirstAndLastPointsSpeedIdentical )
        {
            Profile = motionProfile;
            LoadCycle = loadCycle;
            IsAntiSlipAccelerationLimitExceeded = isAntiSlipAccelerationLimitExceeded;
            AreTheFirstAndLastPointsSpeedIdentical = areTheFirstAndLastPointsSpeedIdentical;
        }

        /// <summary>
        /// The motion profile which was validated. 
        /// </summary>
        public MotionProfile Profile { get; }


        /// <summary>
        /// Indicates whether the motion profile is valid or not.
        /// </summary>
        public bool ProfileIsValid => Profile?.IsValid ?? false;

        /// <summary>
        /// Indicates whether the motion profile is empty or not.
        /// </summary>
        public bool IsEmpty => Profile?.Movements != null && Profile.Movements.Count == 0;


        /// <summary>
        /// The load cycle checked together with the profile, exactly as passed in.
        /// </summary>
        public LoadCycleData LoadCycle { get; }

        public bool IsAntiSlipAccelerationLimitExceeded { get; }

        /// <summary>
        /// True when the speed at the first point equals the speed at the last point, as reported
        /// by the caller.
        /// </summary>
        public bool AreTheFirstAndLastPointsSpeedIdentical { get;  }
    }
}
