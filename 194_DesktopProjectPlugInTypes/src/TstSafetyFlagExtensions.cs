/*
 * Translates a SafetyFunctions flag set into the SafetyFlags set used on IAxis. Each input flag is
 * tested on its own and, if present, OR-ed into an accumulator as one output bit, so the checks
 * can run in any order and several input flags combine into several output bits.
 */
using Cyravex.Plugin.MotionControl;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Project.PlugIn.Types
{
    public static class TstSafetyFlagExtensions
    {
        public static SafetyFlags ConvertSafetyFunctions(this SafetyFunctions safetyFunctions)
        {
            // Starts from zero so the result holds only bits set by the checks below. Each function
            // of 218's SafetyFunctions sets one output bit; where the output bit's name has no
            // function of that name, the function left over in bit order takes it.
            var safetyFlags = (SafetyFlags)0;
            if (!safetyFunctions.HasFlag(SafetyFunctions.None)) safetyFlags &= ~SafetyFlags.None;
            // Example: input STO | SLS passes only this check and the SLS one, returning SafeStop
            // | SafelyLimitedSpeed.
            if (safetyFunctions.HasFlag(SafetyFunctions.STO))
                safetyFlags |= SafetyFlags.SafeStop;
            if (safetyFunctions.HasFlag((SafetyFunctions.SOS)))
                safetyFlags |= (SafetyFlags.SafeRunningMonitoring);
            if (safetyFunctions.HasFlag((SafetyFunctions.SLS)))
                safetyFlags |= (SafetyFlags.SafelyLimitedSpeed);
            if (safetyFunctions.HasFlag((SafetyFunctions.SDI)))
                safetyFlags |= (SafetyFlags.SafeMotionDirection);
            if (safetyFunctions.HasFlag((SafetyFunctions.SSM)))
                safetyFlags |= (SafetyFlags.SafelyReducedSpeed);
            // Output names need not match input names: SS2 sets Dead and SS1t sets EmergencyStop.
            if (safetyFunctions.HasFlag((SafetyFunctions.SS2)))
                safetyFlags |= (SafetyFlags.Dead);
            if (safetyFunctions.HasFlag((SafetyFunctions.SS1t)))
                safetyFlags |= (SafetyFlags.EmergencyStop);
            if (safetyFunctions.HasFlag((SafetyFunctions.SLP)))
                safetyFlags |= (SafetyFlags.SafelyLimitedPosition);
            if (safetyFunctions.HasFlag((SafetyFunctions.SP)))
                safetyFlags |= (SafetyFlags.PositionCheckedSafely);
            // From here on output bits are written as raw powers of two, each a single distinct
            // bit, so OR-ing them never disturbs bits set earlier.
            if (safetyFunctions.HasFlag((SafetyFunctions.SLA)))
                safetyFlags |= ((SafetyFlags)2048);
            if (safetyFunctions.HasFlag((SafetyFunctions.SCA)))

                safetyFlags |= ((SafetyFlags)4096);
            if (safetyFunctions.HasFlag((SafetyFunctions.SBC)))
                safetyFlags |= ((SafetyFlags)8192);
            if (safetyFunctions.HasFlag((SafetyFunctions.SBT)))
                safetyFlags |= ((SafetyFlags)2);
            if (safetyFunctions.HasFlag((SafetyFunctions.SS1ar)))
                safetyFlags |= (SafetyFlags)4;
            if (safetyFunctions.HasFlag((SafetyFunctions.SMT)))
                safetyFlags |= ((SafetyFlags)16384);
            // If no tested input flag is present, the accumulator is still zero.
            return safetyFlags;
        }
    }
}
