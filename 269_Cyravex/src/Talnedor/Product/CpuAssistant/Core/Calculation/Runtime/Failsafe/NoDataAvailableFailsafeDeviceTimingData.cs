/*
 * Serves as the timing result when the CPU has no failsafe reaction data. Every time value is a
 * fresh null value in seconds and both module article numbers are empty, so
 * FailsafeRuntimeCalculator sees a null CpuTotalRuntime.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;

internal class NoDataAvailableFailsafeDeviceTimingData : IFailsafeDeviceTimingData
{
    public NoDataAvailableFailsafeDeviceTimingData(Device forDevice, string withCpuMlfb)
    {
        Device = forDevice;
        CpuMlfb = withCpuMlfb;
    }

    public Device Device { get; }
    public string CpuMlfb { get; }

    /// <summary>
    /// Valid being false separates this result from FailsafeDeviceTimingData, whose Valid is always
    /// true.
    /// </summary>
    public bool Valid => false;
    public ValueWithUnit CpuTotalRuntime => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit TotalReactionTimeMax => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit InputTotalRuntime => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit OutputTotalRuntime => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit InputBusRuntime => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit OutputBusRuntime => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit InputReactionTimeMax => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit OutputReactionTimeMax => ValueWithUnit.CreateNull(Unit.Second);
    public ValueWithUnit FailsafeCycleTime => ValueWithUnit.CreateNull(Unit.Second);
    public string InputReactionTimeMaxModuleMlfb => string.Empty;
    public string OutputReactionTimeMaxModuleMlfb => string.Empty;
}
