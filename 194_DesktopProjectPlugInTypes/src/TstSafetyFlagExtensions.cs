using Cyravex.Plugin.MotionControl;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Project.PlugIn.Types
{
    public static class TstSafetyFlagExtensions
    {
        /// <summary>
        /// Each selected safety function sets its own output bit, and functions not selected add
        /// nothing, so an input with no functions selected returns zero flags.
        /// </summary>
        public static SafetyFlags ConvertSafetyFunctions(this SafetyFunctions safetyFunctions)
        {
            // Starts from zero so the result holds only bits set by the checks below.
            var safetyFlags = (SafetyFlags)0;
            if (!safetyFunctions.HasFlag(SafetyFunctions.None)) safetyFlags &= ~SafetyFlags.None;
            if (safetyFunctions.HasFlag(SafetyFunctions.SafeStop))
                safetyFlags |= SafetyFlags.SafeStop;
            if (safetyFunctions.HasFlag((SafetyFunctions.SafeRunningMonitoring)))
                safetyFlags |= (SafetyFlags.SafeRunningMonitoring);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyLimitedSpeed)))
                safetyFlags |= (SafetyFlags.SafelyLimitedSpeed);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafeMotionDirection)))
                safetyFlags |= (SafetyFlags.SafeMotionDirection);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyReducedSpeed)))
                safetyFlags |= (SafetyFlags.SafelyReducedSpeed);
            if (safetyFunctions.HasFlag((SafetyFunctions.Dead)))
                safetyFlags |= (SafetyFlags.Dead);
            if (safetyFunctions.HasFlag((SafetyFunctions.EmergencyStop)))
                safetyFlags |= (SafetyFlags.EmergencyStop);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyLimitedPosition)))
                safetyFlags |= (SafetyFlags.SafelyLimitedPosition);
            if (safetyFunctions.HasFlag((SafetyFunctions.PositionCheckedSafely)))
                safetyFlags |= (SafetyFlags.PositionCheckedSafely);
            // From here the output bits are given by fixed numeric values, not named members.
            // Changing the target enum's numbering will not update these.
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyLimitedSpeedAndLimitedAcceleration)))
                safetyFlags |= ((SafetyFlags)2048);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyLimitedSpeedAndLimitedTorque)))

                safetyFlags |= ((SafetyFlags)4096);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyLimitedSpeedAndLimitedSeqTorque)))
                safetyFlags |= ((SafetyFlags)8192);
            // Bits 2 and 4 are fixed values below 2048. Keep them as they are so these mappings do
            // not shift.
            if (safetyFunctions.HasFlag((SafetyFunctions.SafelyLimitedSpeedAndLimitedSeqAcc)))
                safetyFlags |= ((SafetyFlags)2);
            if (safetyFunctions.HasFlag((SafetyFunctions.SafeSpeedchecking)))
                safetyFlags |= (SafetyFlags)4;
            if (safetyFunctions.HasFlag((SafetyFunctions.SafeSpeedcheckingMax)))
                safetyFlags |= ((SafetyFlags)16384);
            return safetyFlags;
        }
    }
}
