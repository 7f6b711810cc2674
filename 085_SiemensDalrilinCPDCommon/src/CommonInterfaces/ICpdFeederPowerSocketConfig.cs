/*
 * Adds RCBO data for power-socket feeders to the common feeder settings. The residual current type
 * and rated current are DeviceSelectionRelevant, but the breaking capacity is not.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces
{
    public interface ICpdFeederPowerSocketConfig : ICpdFeederConfig
    {
        [DeviceSelectionRelevant]
        ResidualCurrentTypeRcbo ResidualCurrentType { get; set; }
        [DeviceSelectionRelevant]
        double RatedCurrentRcbo { get; set; }//A
        int BreakingCapacityOfSelectedRCBO { get; set; }
    }
}
