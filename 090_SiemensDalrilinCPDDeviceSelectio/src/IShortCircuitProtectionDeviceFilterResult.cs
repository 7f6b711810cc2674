/*
 * Exposes the breaking capacity Icu as a settable integer.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public interface IShortCircuitProtectionDeviceFilterResult
    {
        int BreakingCapacityIcu { get; set; }
    }
}
