/*
 * Holds the computed failsafe timing result for one device and CPU, with every figure derived once
 * in the constructor and exposed through read-only properties. Runtimes are summed over all
 * modules. Bus runtime and reaction time come from the single input module and the single output
 * module with the largest actual reaction time. Empty module lists fall back to null values in
 * seconds and to empty article numbers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe.Feature
{
    internal class FailsafeDeviceTimingDataOld : IFailsafeDeviceTimingData
    {
        public FailsafeDeviceTimingDataOld(Device forDevice,
                                        string withCpuMlfb,
                                        ValueWithUnit cpuBaseLoad,
                                        IList<FailsafeTimingItem> inputModules,
                                        IList<FailsafeTimingItem> outputModules)
        {
            Device = forDevice;
            CpuMlfb = withCpuMlfb;

            // DefaultIfEmpty supplies a null second value, so Sum always has one element even when
            // no modules are present.
            InputTotalRuntime = inputModules.Select(x => x.RuntimeInput).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Second)).Sum();
            OutputTotalRuntime = outputModules.Select(x => x.RuntimeOutput).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Second)).Sum();
            // Aggregate keeps the current item on ties, so the first module with the largest
            // ActualInputReactionTime wins. The reported maximum is that module's
            // ReactionTimeInput, not its actual reaction time.
            var inputMaxReactionTimeItem = inputModules.Any() ?
                inputModules.Aggregate((curMaxItem,
                                        item) => item.ActualInputReactionTime > curMaxItem.ActualInputReactionTime ? item : curMaxItem) : null;

            var outputMaxReactionTimeItem = outputModules.Any() ? 
                outputModules.Aggregate((curMaxItem, 
                                         item) => item.ActualOutputReactionTime > curMaxItem.ActualOutputReactionTime ? item : curMaxItem) : null;

            InputBusRuntime = inputMaxReactionTimeItem?.BusTime ?? ValueWithUnit.CreateNull(Unit.Second);
            OutputBusRuntime = outputMaxReactionTimeItem?.BusTime ?? ValueWithUnit.CreateNull(Unit.Second);
            InputReactionTimeMax = inputMaxReactionTimeItem?.ReactionTimeInput.AsUnit(Unit.MilliSecond) ?? ValueWithUnit.CreateNull(Unit.Second);
            OutputReactionTimeMax = outputMaxReactionTimeItem?.ReactionTimeOutput.AsUnit(Unit.MilliSecond) ?? ValueWithUnit.CreateNull(Unit.Second);
            InputReactionTimeMaxModuleMlfb = inputMaxReactionTimeItem?.Mlfb ?? string.Empty;
            OutputReactionTimeMaxModuleMlfb = outputMaxReactionTimeItem?.Mlfb ?? string.Empty;
            FailsafeCycleTime = ValueWithUnit.CreateNull(Unit.Second);
            CpuTotalRuntime = CalculateCpuRuntime(cpuBaseLoad, InputTotalRuntime, OutputTotalRuntime);
            // Adds the CPU runtime, both bus runtimes and both maximum reaction times, then
            // converts the sum to milliseconds.
            TotalReactionTimeMax = (CpuTotalRuntime + InputBusRuntime + OutputBusRuntime + InputReactionTimeMax + OutputReactionTimeMax).AsUnit(Unit.MilliSecond);
        }

        public Device Device { get; }

        public string CpuMlfb { get; }

        /// <summary>
        /// Always true for this result; FailsafeCycleTime likewise is always a null value.
        /// </summary>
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
        /// Doubles the summed module runtimes, adds the CPU base load, rounds up with Ceiling in
        /// milliseconds and doubles the result. For example, input 1 ms and output 0.5 ms give 3
        /// ms; adding a 2 ms base load gives 5 ms, which doubles to 10 ms.
        /// </summary>
        private static ValueWithUnit CalculateCpuRuntime(ValueWithUnit cpuBaseLoad,
                                                    ValueWithUnit inputTotalRuntime,
                                                    ValueWithUnit outputTotalRuntime)
        {

            return (((inputTotalRuntime + outputTotalRuntime) * 2.As(Unit.Number)).AsUnit(Unit.MilliSecond) + cpuBaseLoad).AsUnit(Unit.MilliSecond).Ceiling()
                   * 2.As(Unit.Number);
        }
    }
}
