/*
 * Reports, for one CpuMlfb, the runtimes, cycle times and load percentages for communication,
 * failsafe, MainOb and motion control. It also reports motion control credits used against their
 * maximum and an overall CpuLoadStatus. Most results are direct ValueWithUnit values. A few
 * extended figures come as LoadCalculatorTaskWrapper, and LoadSchedule returns a Task that callers
 * await.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Business.Calculation.MotionControl
{
    public interface ICpuLoadCalculator
    {
        string CpuMlfb { get; }

        /// <summary>
        /// The names of these two limits match the CpuLoadStatus members Critical and
        /// CriticalLoadExceeded, which LoadStatus can return.
        /// </summary>
        ValueWithUnit LoadLimitCritical { get; }

        ValueWithUnit LoadLimitExceeded { get; }

        ValueWithUnit CommunicationCycleTime();

        ValueWithUnit CommunicationLoadPercentage();

        ValueWithUnit CommunicationRuntime();

        ValueWithUnit FailsafeCycleTime();

        LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeExtendedReactionTimeMax();

        LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeExtendedRuntime();

        ValueWithUnit FailsafeLoadPercentage();

        ValueWithUnit FailsafeReactionTimeMax();

        ValueWithUnit FailsafeRuntime();

        CpuLoads LoadPercentages();

        Task<ISchedule> LoadSchedule();

        CpuLoadStatus LoadStatus();

        ValueWithUnit MainObAdditionalPlcRuntime();

        ValueWithUnit MainObBaseRuntime();

        LoadCalculatorTaskWrapper<ValueWithUnit> MainObExtendedRuntime();

        LoadCalculatorTaskWrapper<ValueWithUnit> MainObExtensionPercentage();

        ValueWithUnit MainObAsFactor();

        ValueWithUnit MainObRuntime();

        ValueWithUnit MotionControlCreditsExtendedMax();

        /// <summary>
        /// The per-technology lists sit beside the Used and Max totals, for standard and for
        /// extended credits.
        /// </summary>
        IEnumerable<TechnologyConfiguration> MotionControlCreditsExtendedPerTechnology();

        ValueWithUnit MotionControlCreditsExtendedUsed();

        ValueWithUnit MotionControlCreditsStandardMax();

        IEnumerable<TechnologyConfiguration> MotionControlCreditsStandardPerTechnology();

        ValueWithUnit MotionControlCreditsStandardUsed();

        ValueWithUnit MotionControlCycleTime();

        ValueWithUnit MotionControlLoadPercentage();

        ValueWithUnit MotionControlRuntime();

        bool SafeKinematicsCapable { get; }

        bool SafeKinematicsEnabled { get; }

        bool MultiCarrierSystemsUnsupportedOrExceeded { get; }

        bool SuperTrakUnsupportedOrExceeded { get; }

        /// <summary>
        /// This is the only settable member. Its read-only Default counterpart mirrors
        /// IFailsafeDeviceAnalyzer.SafeKinematicsDefaultAdditionalRuntime.
        /// </summary>
        ValueWithUnit SafeKinematicsAdditionalRuntime { get; set; }

        ValueWithUnit SafeKinematicsDefaultAdditionalRuntime { get; }
    }
}
