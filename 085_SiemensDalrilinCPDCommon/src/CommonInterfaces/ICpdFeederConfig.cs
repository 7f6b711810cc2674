/*
 * Declares the short-circuit protection settings that every feeder configuration shares: device
 * type, article number and tripping class, each tagged DeviceSelectionRelevant.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces
{
    public interface ICpdFeederConfig
    {
        [DeviceSelectionRelevant]
        ShortCircuitProtectionDeviceType ShortCircuitProtectionDeviceType { get; set; }
        [DeviceSelectionRelevant]
        string ShortCircuitProtectionDeviceMlfb { get; set; }
        [DeviceSelectionRelevant]
        TrippingCharacteristicClass TrippingClass { get; set; }
    }
}
