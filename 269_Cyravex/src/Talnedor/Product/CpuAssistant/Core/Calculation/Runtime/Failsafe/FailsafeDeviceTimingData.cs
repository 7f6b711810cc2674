/*
 * Computes, once in its constructor, the failsafe timing figures of a device from its input and
 * output module items. Runtimes are summed per direction. In each direction the module with the
 * largest actual reaction time supplies that direction's bus time, reaction time and article
 * number. These values feed the CPU runtime and the total maximum reaction time. Valid is always
 * true, unlike the no-data variant.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;

internal class FailsafeDeviceTimingData : IFailsafeDeviceTimingData
{
    public FailsafeDeviceTimingData(Device forDevice, string withCpuMlfb, ValueWithUnit cpuBaseLoad,
        ValueWithUnit failsafeCycleTime, IList<FailsafeTimingItem> inputModules, IList<FailsafeTimingItem> outputModules)
    {
        Device = forDevice;
        CpuMlfb = withCpuMlfb;

        // An empty list sums to a single null value in seconds rather than an empty sum.
        InputTotalRuntime = inputModules
            .Select(x => x.RuntimeInput)
            .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Second)).Sum();

        OutputTotalRuntime = outputModules
            .Select(x => x.RuntimeOutput)
            .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Second)).Sum();

        // The strict comparison keeps the earlier item on ties; the result is null when there are
        // no input modules.
        var inputReactionTimeItem = inputModules.Any()
            ? inputModules.Aggregate((curMaxItem, item) => item.ActualInputReactionTime > curMaxItem.ActualInputReactionTime ? item : curMaxItem)
            : null;

        var outputReactionTimeItem = outputModules.Any()
            ? outputModules.Aggregate((curMaxItem, item) => item.ActualOutputReactionTime > curMaxItem.ActualOutputReactionTime ? item : curMaxItem)
            : null;

        InputBusRuntime = inputReactionTimeItem?.BusTime ?? ValueWithUnit.CreateNull(Unit.Second);
        OutputBusRuntime = outputReactionTimeItem?.BusTime ?? ValueWithUnit.CreateNull(Unit.Second);

        // The module is chosen by ActualInputReactionTime, but the value reported is its
        // ReactionTimeInput in milliseconds. With no modules the value is null in seconds.
        InputReactionTimeMax = inputReactionTimeItem?.ReactionTimeInput.AsUnit(Unit.MilliSecond)
            ?? ValueWithUnit.CreateNull(Unit.Second);
        OutputReactionTimeMax = outputReactionTimeItem?.ReactionTimeOutput.AsUnit(Unit.MilliSecond)
            ?? ValueWithUnit.CreateNull(Unit.Second);
        InputReactionTimeMaxModuleMlfb = inputReactionTimeItem?.Mlfb ?? string.Empty;
        OutputReactionTimeMaxModuleMlfb = outputReactionTimeItem?.Mlfb ?? string.Empty;

        FailsafeCycleTime = failsafeCycleTime;
        CpuTotalRuntime = CalculateCpuRuntime(cpuBaseLoad, InputTotalRuntime, OutputTotalRuntime);
        // The total adds the CPU runtime, the failsafe cycle time, both bus times and both maximum
        // reaction times, then converts to milliseconds.
        TotalReactionTimeMax = (CpuTotalRuntime + failsafeCycleTime
                                                + InputBusRuntime + OutputBusRuntime
                                                + InputReactionTimeMax + OutputReactionTimeMax).AsUnit(Unit.MilliSecond);
    }

    public Device Device { get; }
    public string CpuMlfb { get; }

    public bool Valid => true;
    public ValueWithUnit CpuTotalRuntime { get; }
    public ValueWithUnit TotalReactionTimeMax { get; }
    public ValueWithUnit InputTotalRuntime { get; }
    public ValueWithUnit OutputTotalRuntime { get; }
    public ValueWithUnit InputBusRuntime { get; }
    public ValueWithUnit OutputBusRuntime { get; }
    public ValueWithUnit InputReactionTimeMax { get; }
    public ValueWithUnit OutputReactionTimeMax { get; }
    public ValueWithUnit FailsafeCycleTime { get; }
    public string InputReactionTimeMaxModuleMlfb { get; }
    public string OutputReactionTimeMaxModuleMlfb { get; }

    /// <summary>
    /// Doubles the summed module runtimes, adds the base load and rounds up in milliseconds. Inputs
    /// of 1.3 ms, outputs of 0.8 ms and a base load of 3 ms give 2.1 × 2 + 3 = 7.2 ms before
    /// Ceiling.
    /// </summary>
    private static ValueWithUnit CalculateCpuRuntime(ValueWithUnit cpuBaseLoad, ValueWithUnit inputTotalRuntime,
        ValueWithUnit outputTotalRuntime)
    {
        return (((inputTotalRuntime + outputTotalRuntime) * 2.As(Unit.Number)).AsUnit(Unit.MilliSecond) + cpuBaseLoad)
            .AsUnit(Unit.MilliSecond).Ceiling();
    }
}
