using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec;

/// <summary>
/// The result of a device selection.
/// </summary>
public class IecDeviceSelectorResult : BaseDeviceSelectorResult
{
    /// <summary>
    /// Hides the base Feeder and returns null when the stored element is not an
    /// IecMasterTableElement.
    /// </summary>
    public new IecMasterTableElement? Feeder
    {
        get => base.Feeder as IecMasterTableElement;
        set => base.Feeder = value;
    }

    /// <summary>
    /// Creates a result instance with nulls as members.
    /// </summary>
    public IecDeviceSelectorResult() { }
    /// <summary>
    /// Creates a result instance.
    /// </summary>
    /// <param name="feederButNoDevicesFound">If true, it is meant to be a feeder device, but no devices could be selected. This will produce an error by the host.</param>
    /// <param name="shortCircuitLimiterMlfb">The complemented short circuit limiter MLFB.</param>
    /// <param name="shortCircuitProtectionMlfb"></param>
    /// <param name="switchingMlfb"></param>
    /// <param name="switchingWyeMlfb"></param>
    /// <param name="overloadProtectionMlfb"></param>
    public IecDeviceSelectorResult(bool feederButNoDevicesFound, ComplementedMlfb? shortCircuitLimiterMlfb, ComplementedMlfb? shortCircuitProtectionMlfb, ComplementedMlfb? switchingMlfb, ComplementedMlfb? switchingWyeMlfb, ComplementedMlfb? overloadProtectionMlfb) :
        base(feederButNoDevicesFound, shortCircuitLimiterMlfb, shortCircuitProtectionMlfb, switchingMlfb, switchingWyeMlfb, overloadProtectionMlfb) { }
}
