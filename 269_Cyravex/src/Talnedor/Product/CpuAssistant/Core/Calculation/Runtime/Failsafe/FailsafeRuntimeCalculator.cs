/*
 * Gives the failsafe share of CPU runtime for one device and CPU article number, both fixed at
 * construction. A device without the Failsafe flag contributes 0 ms. When CalculationModel selects
 * the base-runtime model, the user's SafetyRuntime is used; otherwise the analyzer's CPU total
 * runtime is used. In both cases the safe kinematics extra is added when that option is enabled.
 */
using Cyravex.Business.SelectionTool.Model;

using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;

internal class FailsafeRuntimeCalculator : ICpuRuntimeCalculator
{
    private readonly Device _device;

    private readonly string _cpuMlfb;

    private readonly IFailsafeDeviceAnalyzer _deviceAnalyzer;


    public FailsafeRuntimeCalculator(string cpuMlfb, Device device, IFailsafeDeviceAnalyzer deviceAnalyzer)
    {
        _device = device;
        _cpuMlfb = cpuMlfb;
        _deviceAnalyzer = deviceAnalyzer;
    }

    public ValueWithUnit RuntimeMilliseconds()
    {
        // Returns zero rather than null, so a disabled failsafe counts as a known contribution.
        if (!IsFailsafeEnabled(_device)) return 0.As(Unit.MilliSecond);

        // The extra runtime is null when safe kinematics is off or the device has no
        // AdditionalRuntimeSafeKinematics value.
        var additionalKinematicRuntime = _deviceAnalyzer.IsSafeKinematicsEnabled(_device)
            ? _device.GetKeyValueAsDouble("AdditionalRuntimeSafeKinematics")?.As(Unit.MilliSecond) ?? ValueWithUnit.CreateNull(Unit.MilliSecond)
            : ValueWithUnit.CreateNull(Unit.MilliSecond);

        if (IsUserSuppliedRuntime(_device))
        {
            var userSuppliedRuntime =
                _device.GetKeyValueAsDouble("SafetyRuntime") is { } safetyRuntime
                    ? ValueWithUnit.Create(safetyRuntime, Unit.MilliSecond)
                    : ValueWithUnit.CreateNull(Unit.MilliSecond);

            // Returns null only when both parts are missing. No SafetyRuntime but 2 ms of
            // kinematics extra still goes on to the addition.
            if (userSuppliedRuntime.IsNull && additionalKinematicRuntime.IsNull)
                return ValueWithUnit.CreateNull(Unit.MilliSecond);

            return userSuppliedRuntime + additionalKinematicRuntime;
        }

        var timingData = _deviceAnalyzer.TimingData(_device, _cpuMlfb);

        // The no-data timing variant has a null CpuTotalRuntime, so without a kinematics extra
        // this returns null.
        if (timingData.CpuTotalRuntime.IsNull && additionalKinematicRuntime.IsNull)
            return ValueWithUnit.CreateNull(Unit.MilliSecond);

        return timingData.CpuTotalRuntime.AsUnit(Unit.MilliSecond) + additionalKinematicRuntime;
    }



    /// <summary>
    /// Compares the stored value's string form with the base-runtime text; a missing or null value
    /// means the calculated runtime is used.
    /// </summary>
    private static bool IsUserSuppliedRuntime(Device device)
    {
        if (!device.TryGetValue("CalculationModel", out object? value) || value is null)
            return false;
        return value.ToString() == "CalculationModel.BaseRuntime";
    }

    /// <summary>
    /// The key must be present, non-null and truthy.
    /// </summary>
    private static bool IsFailsafeEnabled(Device device)
    {
        return device.TryGetValue("Failsafe", out object? value) && value is not null && value.IsTruthy();
    }
}
