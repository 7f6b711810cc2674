/*
 * Adds a load flag and a maximum rated current, both DeviceSelectionRelevant, to the common feeder
 * settings, plus the untagged rated current of the chosen device.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces
{
    public interface ICpdFeederUserDefinedConfig : ICpdFeederConfig
    {
        [DeviceSelectionRelevant]
        bool IsRatedCurrentDeterminedByLoad { get; set; }
        [DeviceSelectionRelevant]
        double MaxRatedCurrentOfShortCircuitProtectionDevice { get; set; }
        double RatedCurrentOfSelectedProtectionDevice { get; set; }
    }
}
