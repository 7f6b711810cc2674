using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

#pragma warning disable CS1591 // Missing XML-Kommentar

namespace Cyravex.SelectionTool.Business.Calculation.Failsafe
{
    /// <summary>
    /// This is timing data for one device and CPU pair, as passed to TimingData.
    /// </summary>
    public interface IFailsafeDeviceTimingData
    {
        Device Device { get; }

        string CpuMlfb { get; }

        /// <summary>
        ///     Timing parameters are determined from SIML even if there are no failsafe modules.
        ///     So we need to decide whether necessary information are present
        ///     (input/output modules) or interpreted as N/A.
        /// </summary>
        bool Valid { get; }

        ValueWithUnit CpuTotalRuntime { get; }

        ValueWithUnit TotalReactionTimeMax { get; }
        ValueWithUnit InputTotalRuntime { get; }
        ValueWithUnit OutputTotalRuntime { get; }
        ValueWithUnit InputBusRuntime { get; }
        ValueWithUnit OutputBusRuntime { get; }

        ValueWithUnit InputReactionTimeMax { get; }
        ValueWithUnit OutputReactionTimeMax { get; }

        ValueWithUnit FailsafeCycleTime { get; }

        /// <summary>
        /// This is the Mlfb of the module behind InputReactionTimeMax. The line below does the same
        /// for OutputReactionTimeMax, so the view can name that module.
        /// </summary>
        string InputReactionTimeMaxModuleMlfb { get; }
        string OutputReactionTimeMaxModuleMlfb { get; }
    }
}
