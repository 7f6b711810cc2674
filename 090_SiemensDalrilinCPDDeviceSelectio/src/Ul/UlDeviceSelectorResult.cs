using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Ul;

/// <summary>
/// This is the selection result for UL-RT feeders, and it exposes the feeder as a
/// UlMasterTableElement.
/// </summary>
public class UlDeviceSelectorResult : BaseDeviceSelectorResult
{
    /// <summary>
    /// Returns if the setting preference and settingrange values for the circuit breaker should be displayed.
    /// </summary>
    public bool DisplaySettingRangeForBreaker =>
        Feeder.UlConstructionType == UlConstructionType.F &&
        Feeder.CircuitBreakerPermittedRangeForCLower < Feeder.CircuitBreakerPermittedRangeForCUpper;

    /// <summary>
    /// The feeder device with all information needed by plugin core.
    /// </summary>
    public new UlMasterTableElement? Feeder
    {
        // If the base feeder is of another type, this returns null instead of throwing.
        get => base.Feeder as UlMasterTableElement;
        set => base.Feeder = value;
    }

    /// <summary>
    /// Creates a result instance with nulls as members.
    /// </summary>
    public UlDeviceSelectorResult() { }
    /// <summary>
    /// Creates a result instance.
    /// </summary>
    /// <param name="feederButNoDevicesFound">If true, it is meant to be a feeder device, but no devices could be selected. This will produce an error by the host.</param>
    /// <param name="shortCircuitLimiterMlfb">The complemented short circuit limiter MLFB. Null if not tested/existing.</param>
    /// <param name="shortCircuitProtectionMlfb"></param>
    /// <param name="switchingMlfb"></param>
    /// <param name="switchingWyeMlfb"></param>
    /// <param name="overloadProtectionMlfb"></param>
    public UlDeviceSelectorResult(bool feederButNoDevicesFound, ComplementedMlfb? shortCircuitLimiterMlfb, ComplementedMlfb? shortCircuitProtectionMlfb, ComplementedMlfb? switchingMlfb, ComplementedMlfb? switchingWyeMlfb, ComplementedMlfb? overloadProtectionMlfb) :
        base(feederButNoDevicesFound, shortCircuitLimiterMlfb, shortCircuitProtectionMlfb, switchingMlfb, switchingWyeMlfb, overloadProtectionMlfb) { }
}
