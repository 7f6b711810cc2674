namespace Cyravex.SelectionTool.Business.Calculation.MotionControl
{
    public enum CpuLoadStatus
    {
        /// <summary>
        /// Inconclusive is 0, so a default-initialised value reads as "no result" and not as Okay.
        /// </summary>
        Inconclusive = 0,
        Irrelevant,

        Okay,
        Warning,
        Critical,

        /// <summary>
        /// Values follow member order. New members go at the end so that existing numeric values
        /// stay the same.
        /// </summary>
        CriticalLoadExceeded,
        CriticalCreditSystemExceeded,
        CriticalMotionClockTooLow,
        CriticalSafeKinematicsUnsupported,
        CriticalSuperTrakUnsupported,
        CriticalMultiCarrierSystemsUnsupported,
        CriticalUnsupportedCpu,

        // Member that 269's CPU catalog filter uses (another version of this enum); added after the existing ones.
        S7_1500S_NotSupported
    }
}
