using System;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;

namespace Desktop.Load.UI.Backend.MotionProfile
{
    /// <summary>
    /// Class to hold a motion profile result
    /// </summary>
    public class MotionProfileResultEventArgs : EventArgs
    {
        /// <summary>
        /// The result
        /// </summary>
        public CalculateMotionProfileResult Result { get; }

        /// <summary>
        /// The load cycle of the last valid motion profile result.
        /// </summary>
        public LoadCycleData LastValidLoadCycle { get; }

        /// <summary>
        /// Constructor for result event arguments
        /// </summary>
        /// <param name="result">The result</param>
        /// <param name="lastValidLoadCycle">The load cycle of the last valid motion profile result, or null.</param>
        public MotionProfileResultEventArgs(CalculateMotionProfileResult result, LoadCycleData lastValidLoadCycle)
        {
            // The result is stored as given, even when its profile is invalid, so receivers should
            // check validity themselves.
            Result = result;
            // This can be null until a calculation has produced a valid profile.
            LastValidLoadCycle = lastValidLoadCycle;
        }
    }

}
