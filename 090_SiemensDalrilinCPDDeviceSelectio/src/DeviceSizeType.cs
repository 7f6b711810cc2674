/*
 * Enumerates the kinds of size designation a device can carry.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public enum DeviceSizeType
    {
        None,
        NH,
        S,
        Ampere,
        Number
    }
}
